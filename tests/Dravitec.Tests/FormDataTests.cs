/*
 * Checks the form catalogue, the dashboard's merged activity list, and the read, update and status
 * calls on a single rating form, all against the shared test database. Each test makes its own
 * client and open administration, tagged with a fresh GUID. It then stores a form with a
 * hand-written INSERT and at once takes the form's ID from getLastAdministrationForm, so no other
 * insert may land in between; xUnit's shared "Database" collection keeps its classes from running
 * in parallel. Status moves go through UpdateAdministrationFormStatus, and the open and submitted
 * lists are read by passing OpenStates or ClosedStates to GetAdministrationForms.
 */
using System;
using System.Linq;
using Dravitec.Models;
using Dravitec.Services;
using Xunit;

namespace Dravitec.Tests
{
    /// <summary>
    /// The forms offered (FormService), the dashboard's recent activity (DashboardService) and the rating
    /// forms of an administration (AdministrationFormService) as AddNewFormWindow, AdministrationPage and
    /// the Edit*Windows call them. InsertAdministrationForm names Application.Current (WPF), so a form is
    /// put in with the INSERT that an AddNew*Page's Save makes it run.
    /// </summary>
    [Collection("Database")]
    public class FormDataTests
    {
        /// <summary>
        /// The tail of a status condition for GetAdministrationForms. It starts with a bare value
        /// and ends in a closing parenthesis it never opens, so it only means something as the end
        /// of the condition the service wraps around it. It lists eight open statuses; InProgress,
        /// ReadyToScore and Uncomplete are the ones the tests move a form through.
        /// </summary>
        private const string OpenStates = "'Initialted' OR Status = 'Scheduled' OR Status = 'InProgress' OR Status = 'ReviewRequired' OR Status = 'ReadyToScore' OR Status = 'CannotScore' OR Status = 'Invalidated' OR Status = 'Uncomplete') ";
        /// <summary>
        /// The three submitted statuses, written the same way as OpenStates. The filter is a chain
        /// of exact matches, so a status named in neither fragment puts the form in neither list.
        /// </summary>
        private const string ClosedStates = "'Sent' OR Status = 'Complete' OR Status = 'ReportCreated') ";

        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so every test gets its own
        /// service.
        /// </summary>
        private readonly AdministrationFormService service = new AdministrationFormService();

        // A client with one open administration, as CreateClientPage and CreateAdministrationPage make them.
        private static int NewAdministrationId(string lastName)
        {
            // "N" gives 32 hex digits without hyphens; the tag keeps the alternate client ID and
            // the visit name distinct from every other client in the shared database.
            string tag = Guid.NewGuid().ToString("N");
            int clientId = TestDb.NewClient(new ClientModel
            {
                AlternateClientID = tag, FirstName = "Robin", LastName = lastName, Gender = "Female",
                DateOfBirth = new DateTime(2008, 6, 2), IsActive = true
            });
            // Only the administration ID comes back; callers hang their forms and look-ups on it.
            return TestDb.NewAdministration(clientId, "Visit " + tag, "");
        }

        // The statement InsertAdministrationForm builds for AddNewP521Page's model (columns left NULL omitted);
        // the comparison group is the page's radio-button Tag.
        private static void InsertForm(int administrationId, string formId, string title)
        {
            // Title is the one value escaped: each apostrophe is doubled so the text stays one SQL
            // literal, e.g. Spouse's rating goes in as 'Spouse''s rating'. The fixed values are
            // the ones the read-back tests assert, such as status InProgress, confidence interval
            // 90, Communication 52 with 2 guessed items and DisablingCondition 0.
            TestDb.Execute("INSERT INTO AdministrationForm (AdministrationID, FormID, Title, AssessmentDate, EmploymentStatus, " +
                "DisablingCondition, Grade, School, City, State, RaterFirstName, RaterLastName, NumberOfSiblingsAtHome, RaterOccupation, " +
                "RaterRelationshipToClient, CommunicationScore, CommunicationSkippedItems, CommunicationGuessedItems, SocialScore, " +
                "SocialSkippedItems, SocialGuessedItems, Status, ConfidenceInterval, ComparisonGroup, ReasonForReferral, AdditionalSummary, " +
                "SummaryAssessmentDate) VALUES (" + administrationId + ",'" + formId + "','" + title.Replace("'", "''") + "','2015-03-14'," +
                "'[Not Specified]',0,'4','Lincoln','Springfield','IL','Pat','Lee','2','Nurse','Parent',52,1,2,40,0,0,'InProgress',90," +
                "'GAC','Reading','None','2015-03-14')");
        }

        [Fact]
        public void TheSixRatingFormsAreOfferedYoungestFirstUnderTheNamesTheFormWindowKnows()
        {
            // GetForms takes no argument; the order of the returned list is part of what is
            // checked.
            var forms = new FormService().GetForms();

            // Ordered by the youngest age each form covers: 0-5, 2-5, then the two 5-21 forms,
            // then the two 16-89 forms, with parent before teacher and rated-by-others before
            // self.
            Assert.Equal(new[] { "PPC05", "TDP25", "P521", "T521", "AdultO", "AdultS" }, forms.Select(f => f.FormID));
            Assert.Equal(new[]
            {
                "Parent/Primary Caregiver (Ages 0-5)", "Teacher/Daycare Provider (Ages 2-5)", "Parent (Ages 5-21)",
                "Teacher (Ages 5-21)", "Adult-Other (Ages 16-89)", "Adult-Self (Ages 16-89)"
            }, forms.Select(f => f.FormName));
        }

        [Fact]
        public void TheDashboardShowsANewFormAndItsAdministrationAmongTheRecentActivity()
        {
            // A surname with an 8-hex-digit suffix makes the expected ClientName unique to this
            // test.
            string lastName = "Dash" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int administrationId = NewAdministrationId(lastName);
            InsertForm(administrationId, "P521", "Parent rating");
            // Read straight after the insert, before any other write, so it names the form just
            // made.
            int formId = service.getLastAdministrationForm();

            var activity = new DashboardService().getMergeAdministrationStatus();

            // The list holds at least this test's administration row and form row; the assertion
            // also bounds it at 30.
            Assert.InRange(activity.Count, 2, 30);
            // Assert.Single both finds the row and proves the form appears exactly once.
            var form = Assert.Single(activity, a => a.AdministrationFormID == formId);
            Assert.Equal("Robin " + lastName, form.ClientName);
            Assert.Equal(administrationId, form.AdministrationID);
            Assert.Equal("Parent rating", form.Title);
            // The dashboard spells the status in words, while GetAdministrationForm returns the
            // stored InProgress.
            Assert.Equal("In Progress", form.Status);
            // For a form row, LastActivity carries the form's display name; for an administration
            // row, it holds the word Administration.
            Assert.Equal("Parent (Ages 5-21)", form.LastActivity);
            // An administration appears as its own row, told apart from form rows by
            // AdministrationFormID -1.
            var administration = Assert.Single(activity, a => a.AdministrationID == administrationId && a.AdministrationFormID == -1);
            Assert.Equal("Administration", administration.LastActivity);
            Assert.Equal("Open", administration.Status);
            Assert.Equal("Robin " + lastName, administration.ClientName);
        }

        [Fact]
        public void TheDashboardNamesTheYoungChildFormsShortAndTheStatusesInWords()
        {
            // The surname Dash is not unique, which does no harm here because rows are matched by
            // form ID.
            int administrationId = NewAdministrationId("Dash");
            InsertForm(administrationId, "PPC05", "Caregiver");
            int caregiverId = service.getLastAdministrationForm();
            // The status is set after the insert, so each form's dashboard row shows the changed
            // status.
            service.UpdateAdministrationFormStatus(caregiverId, "ReviewRequired");
            InsertForm(administrationId, "TDP25", "Daycare");
            int daycareId = service.getLastAdministrationForm();
            service.UpdateAdministrationFormStatus(daycareId, "ReportCreated");

            var activity = new DashboardService().getMergeAdministrationStatus();

            var caregiver = Assert.Single(activity, a => a.AdministrationFormID == caregiverId);
            // The two young-child forms show shortened names on the dashboard, unlike the full
            // names from GetForms: PPC05 reads Parent (Ages 0-5) rather than Parent/Primary
            // Caregiver (Ages 0-5).
            Assert.Equal("Parent (Ages 0-5)", caregiver.LastActivity);
            // Joined-up statuses are split into words: ReviewRequired becomes Review Required and
            // ReportCreated becomes Report Created.
            Assert.Equal("Review Required", caregiver.Status);
            var daycare = Assert.Single(activity, a => a.AdministrationFormID == daycareId);
            Assert.Equal("Teacher (Ages 2-5)", daycare.LastActivity);
            Assert.Equal("Report Created", daycare.Status);
        }

        [Fact]
        public void ARatingFormSavedOnItsAddNewPageIsReadAndUpdatedByItsEditWindow()
        {
            int administrationId = NewAdministrationId("Form");
            InsertForm(administrationId, "P521", "Parent rating");

            // AdministrationPage.AddFormButton_Click opens the newest form; the Edit window's constructor reads it
            int formId = service.getLastAdministrationForm();
            // The read maps columns onto differently named properties: RaterRelationshipToClient
            // to RelationshipToClient, CommunicationScore to CommunicationRawScore and
            // CommunicationGuessedItems to CommunicationNumberOfGuessedItems. FormName carries the
            // catalogue name of P521.
            var form = service.GetAdministrationForm(formId);
            Assert.Equal(administrationId, form.AdministrationID);
            Assert.Equal("P521", form.FormID);
            Assert.Equal("Parent (Ages 5-21)", form.FormName);
            Assert.Equal("Parent rating", form.Title);
            Assert.Equal("InProgress", form.Status);
            Assert.Equal(new DateTime(2015, 3, 14), form.AssessmentDate);
            // DisablingCondition 0 comes back as AnyDisablingConditions false.
            Assert.Equal(false, form.AnyDisablingConditions);
            Assert.Equal("Lincoln", form.School);
            Assert.Equal("Parent", form.RelationshipToClient);
            Assert.Equal(52, form.CommunicationRawScore);
            Assert.Equal(2, form.CommunicationNumberOfGuessedItems);
            // A score column the insert left out reads as null, not 0.
            Assert.Null(form.LeisureRawScore);
            // The confidence interval is a decimal property, hence 90m.
            Assert.Equal(90m, form.ConfidenceInterval);

            // the Edit window's Save: the model made from the screen goes to UpdateAdministrationForm
            form.Title = "Parent rating, second visit";
            form.CommunicationRawScore = 55;
            form.LeisureRawScore = 30;
            form.LeisureNumberOfSkippedItems = 3;
            form.ConfidenceInterval = 95;
            form.ComparisonGroup = "GAC Mean";
            // Setting School to null checks that the update writes the null rather than keeping
            // the old value.
            form.School = null;
            service.UpdateAdministrationForm(form);

            var saved = service.GetAdministrationForm(formId);
            Assert.Equal("Parent rating, second visit", saved.Title);
            Assert.Equal(55, saved.CommunicationRawScore);
            Assert.Equal(30, saved.LeisureRawScore);
            Assert.Equal(3, saved.LeisureNumberOfSkippedItems);
            Assert.Equal(95m, saved.ConfidenceInterval);
            Assert.Equal("GAC Mean", saved.ComparisonGroup);
            Assert.Null(saved.School);
            // City and Status were not edited, so they come back as first stored; the update does
            // not blank fields it was handed unchanged.
            Assert.Equal("Springfield", saved.City);
            Assert.Equal("InProgress", saved.Status);
        }

        [Fact]
        public void TheFormStatusSortsAFormIntoTheOpenOrTheSubmittedList()
        {
            int administrationId = NewAdministrationId("Lists");
            InsertForm(administrationId, "T521", "Teacher rating");
            int formId = service.getLastAdministrationForm();

            // AdministrationPage.RefreshScreen
            Assert.Equal(new[] { formId }, service.GetAdministrationForms(OpenStates, administrationId).Select(f => f.AdministrationFormID));
            // Right after the insert, the InProgress form is the only open form and nothing is
            // submitted.
            Assert.Empty(service.GetAdministrationForms(ClosedStates, administrationId));

            // ReadyToScore still counts as open.
            service.UpdateAdministrationFormStatus(formId, "ReadyToScore");
            Assert.Equal("ReadyToScore", service.GetAdministrationForm(formId).Status);
            Assert.Single(service.GetAdministrationForms(OpenStates, administrationId));

            // ReportCreated moves the form to the submitted list, whose rows carry the form's
            // display name too.
            service.UpdateAdministrationFormStatus(formId, "ReportCreated");
            Assert.Empty(service.GetAdministrationForms(OpenStates, administrationId));
            var submitted = Assert.Single(service.GetAdministrationForms(ClosedStates, administrationId));
            Assert.Equal("Teacher (Ages 5-21)", submitted.FormName);

            // A status can go back: Uncomplete puts the form in the open list again.
            service.UpdateAdministrationFormStatus(formId, "Uncomplete");
            Assert.Single(service.GetAdministrationForms(OpenStates, administrationId));
        }

        [Fact]
        public void AnAdministrationWithoutFormsAndAnUnknownFormReadAsEmpty()
        {
            int administrationId = NewAdministrationId("Empty");

            // An administration with no forms gives empty lists, not null, under both status
            // fragments and from GetAdministrationFormsWithoutStatus.
            Assert.Empty(service.GetAdministrationForms(OpenStates, administrationId));
            Assert.Empty(service.GetAdministrationForms(ClosedStates, administrationId));
            Assert.Empty(service.GetAdministrationFormsWithoutStatus(administrationId));
            // AddNewFormWindow reads form 0
            var none = service.GetAdministrationForm(0);
            // ID 0 matches no row, yet the call still returns a model with ID 0 and a null title
            // rather than null.
            Assert.Equal(0, none.AdministrationFormID);
            Assert.Null(none.Title);
        }

        [Fact]
        public void ApostrophesInAFormsTitleAndTextFieldsAreKeptAsTyped()
        {
            int administrationId = NewAdministrationId("Quote");
            // The helper doubles the apostrophe on insert, so this part checks the read side.
            InsertForm(administrationId, "AdultO", "Spouse's rating");
            int formId = service.getLastAdministrationForm();

            var form = service.GetAdministrationForm(formId);
            Assert.Equal("Spouse's rating", form.Title);
            form.Title = "Sister's rating";
            form.School = "St. Mary's";
            form.ReasonForReferral = "Parents' request";
            // The update carries apostrophes in three text fields; reading back exactly what was
            // typed shows they survive the service's SQL.
            service.UpdateAdministrationForm(form);

            var saved = service.GetAdministrationForm(formId);
            Assert.Equal("Sister's rating", saved.Title);
            Assert.Equal("St. Mary's", saved.School);
            Assert.Equal("Parents' request", saved.ReasonForReferral);
        }
    }
}
