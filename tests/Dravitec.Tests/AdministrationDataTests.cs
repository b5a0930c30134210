/*
 * Tests the administration services against a shared test database, as the administration pages
 * use them. Each test makes its own client through NewClientId and builds rows with TestDb
 * helpers, so assertions scoped to that client see only that test's data. Status changes go
 * through formService.UpdateAdministrationStatus, while reading, listing, updating and deleting go
 * through service. The tests cover creating, listing by status, editing, closing and reopening,
 * deleting, clients with no administrations, and apostrophes in text.
 */
using System;
using System.Linq;
using Dravitec.Models;
using Dravitec.Services;
using Xunit;

namespace Dravitec.Tests
{
    /// <summary>
    /// Administrations (testing occasions), through AdministrationService and
    /// AdministrationFormService.UpdateAdministrationStatus as CreateAdministrationPage,
    /// AdministrationsPage and AdministrationPage call them.
    /// </summary>
    [Collection("Database")]
    public class AdministrationDataTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets fresh service
        /// objects.
        /// </summary>
        private readonly AdministrationService service = new AdministrationService();
        private readonly AdministrationFormService formService = new AdministrationFormService();

        /// <summary>
        /// Each call gives the client a new Guid as AlternateClientID (32 hex digits, no hyphens),
        /// so every call stores a separate client row.
        /// </summary>
        private static int NewClientId()
        {
            return TestDb.NewClient(new ClientModel
            {
                AlternateClientID = Guid.NewGuid().ToString("N"), FirstName = "Ari", LastName = "Stone", Gender = "Male",
                DateOfBirth = new DateTime(2012, 1, 20), IsActive = true
            });
        }

        [Fact]
        public void StartingAnAdministrationStoresItOpenAndHandsOnTheNewId()
        {
            int clientId = NewClientId();
            int earlier = TestDb.NewAdministration(clientId, "ABAS-3 started on 3/1/2015", "Annual review");

            int id = TestDb.NewAdministration(clientId, "ABAS-3 started on 3/14/2015", "Referral from school");

            // Two administrations for the same client must get distinct ids.
            Assert.NotEqual(earlier, id);
            var admin = service.GetAdministration(id);
            Assert.Equal(id, admin.AdministrationID);
            Assert.Equal(clientId, admin.ClientID);
            Assert.Equal("ABAS-3 started on 3/14/2015", admin.Title);
            Assert.Equal("Referral from school", admin.Description);
            // The test never sets a status, so "Open" is the default a new administration gets.
            Assert.Equal("Open", admin.Status);
            // The five-minute window allows for slow runs while still proving DateCreated was set
            // near the present local time.
            Assert.InRange(admin.DateCreated, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        }

        [Fact]
        public void TheOpenAndTheClosedListsHoldOnlyThatClientsAdministrationsOfThatStatus()
        {
            int clientId = NewClientId();
            int open = TestDb.NewAdministration(clientId, "Open one", "Annual review");
            int closed = TestDb.NewAdministration(clientId, "Closed one", "Annual review");
            formService.UpdateAdministrationStatus(closed, "Closed");
            // A second client's administration, which must not appear in either list for clientId.
            TestDb.NewAdministration(NewClientId(), "Another client's", "Annual review");

            // AdministrationsPage
            var openList = service.GetAdministrations("Open", clientId);
            var closedList = service.GetAdministrations("Closed", clientId);

            // Sequence equality checks both the count and the id, so exactly one open
            // administration must come back.
            Assert.Equal(new[] { open }, openList.Select(a => a.AdministrationID));
            Assert.Equal("Open one", openList[0].Title);
            Assert.Equal(new[] { closed }, closedList.Select(a => a.AdministrationID));
            Assert.Equal("Closed", closedList[0].Status);

            // without a client: every client's administrations, of that status only
            var everyClosed = service.GetAdministrations("Closed");
            Assert.Contains(closed, everyClosed.Select(a => a.AdministrationID));
            Assert.All(everyClosed, a => Assert.Equal("Closed", a.Status));
        }

        [Fact]
        public void RenamingAnAdministrationSavesTheNewTitleAndDescription()
        {
            int id = TestDb.NewAdministration(NewClientId(), "Before", "Annual review");

            // AdministrationPage.SaveAdministrationButton_Click on the administration it loaded
            var admin = service.GetAdministration(id);
            admin.Title = "After";
            admin.Description = "Teacher and parent forms";
            service.UpdateAdministration(admin);

            var saved = service.GetAdministration(id);
            Assert.Equal("After", saved.Title);
            Assert.Equal("Teacher and parent forms", saved.Description);
            // Editing the title and description must leave the status as it was.
            Assert.Equal("Open", saved.Status);
            Assert.InRange(saved.DateUpdated, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));

            saved.Title = "Renamed on a Korean PC";
            // The same save is repeated with the current culture set to Korean, and it must still
            // store the new title.
            TestDb.UnderKoreanCulture(() => service.UpdateAdministration(saved));
            Assert.Equal("Renamed on a Korean PC", service.GetAdministration(id).Title);
        }

        [Fact]
        public void AnAdministrationIsClosedAndReopened()
        {
            int clientId = NewClientId();
            int id = TestDb.NewAdministration(clientId, "To close", "Annual review");

            formService.UpdateAdministrationStatus(id, "Closed");
            Assert.Equal("Closed", service.GetAdministration(id).Status);
            // The closed administration was this client's only one, so the open list must now be
            // empty.
            Assert.Empty(service.GetAdministrations("Open", clientId));

            formService.UpdateAdministrationStatus(id, "Open");
            Assert.Equal("Open", service.GetAdministration(id).Status);
            Assert.Empty(service.GetAdministrations("Closed", clientId));
        }

        [Fact]
        public void DeletingAnAdministrationRemovesItAndItsForms()
        {
            int clientId = NewClientId();
            int id = TestDb.NewAdministration(clientId, "To delete", "Annual review");
            int kept = TestDb.NewAdministration(clientId, "To keep", "Annual review");
            // A form row is inserted directly, with @p0 bound to id, so the test can check that
            // deleting the administration also removes its forms.
            TestDb.Execute("INSERT INTO AdministrationForm (AdministrationID, FormID, Title, Status) VALUES (@p0, 'P521', 'Parent form', 'InProgress')", id);

            service.DeleteAdministration(id);

            // A missing administration comes back as an object whose AdministrationID is 0, not as
            // null.
            Assert.Equal(0, service.GetAdministration(id).AdministrationID);
            Assert.Empty(formService.GetAdministrationFormsWithoutStatus(id));
            // Only the deleted administration disappears; the one created alongside it stays in
            // the open list.
            Assert.Equal(new[] { kept }, service.GetAdministrations("Open", clientId).Select(a => a.AdministrationID));
        }

        [Fact]
        public void AClientWithoutAdministrationsGetsEmptyListsAndNoLastId()
        {
            int clientId = NewClientId();

            Assert.Empty(service.GetAdministrations("Open", clientId));
            Assert.Empty(service.GetAdministrations("Closed", clientId));
            // A client with no administrations gets -1 as the last created id.
            Assert.Equal(-1, service.GetLastCreatedAdministrationID(clientId));
            // A negative id finds nothing and, as with a deleted row, yields AdministrationID 0.
            Assert.Equal(0, service.GetAdministration(-5).AdministrationID);
        }

        [Fact]
        public void ApostrophesInTitleAndDescriptionAreKeptAsTyped()
        {
            // Apostrophes must be stored on insert exactly as given.
            int id = TestDb.NewAdministration(NewClientId(), "Mom's visit", "Teacher's and parent's forms");
            Assert.Equal("Mom's visit", service.GetAdministration(id).Title);

            var admin = service.GetAdministration(id);
            admin.Title = "Dad's visit";
            service.UpdateAdministration(admin);

            var saved = service.GetAdministration(id);
            Assert.Equal("Dad's visit", saved.Title);
            // Only the title changed here, so the description with its apostrophes must come back
            // unchanged after the update.
            Assert.Equal("Teacher's and parent's forms", saved.Description);
        }
    }
}
