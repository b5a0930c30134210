using System;
using System.Data.SqlClient;
using System.Linq;
using Dravitec.Helpers;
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
        private readonly AdministrationService service = new AdministrationService();
        private readonly AdministrationFormService formService = new AdministrationFormService();

        private static int NewClientId()
        {
            string tag = Guid.NewGuid().ToString("N");
            Assert.True(new ClientService().InsertClient(new ClientModel
            {
                AlternateClientID = tag, FirstName = "Ari", LastName = "Stone", Gender = "Male",
                DateOfBirth = new DateTime(2012, 1, 20), IsActive = true
            }));
            using (var conn = new SqlConnection(SqlHelper.GetConnectionString()))
            using (var cmd = new SqlCommand("SELECT ClientID FROM Client WHERE AlternateClientID = @Tag", conn))
            {
                cmd.Parameters.AddWithValue("@Tag", tag);
                conn.Open();
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        // as CreateAdministrationPage.SaveNewAdministrationButton_Click
        private int StartAdministration(int clientId, string title, string description = "Annual review")
        {
            service.InsertAdministration(new AdministrationModel { ClientID = clientId, Title = title, Status = "Open", Description = description });
            return service.GetLastCreatedAdministrationID(clientId);
        }

        [Fact]
        public void StartingAnAdministrationStoresItOpenAndHandsOnTheNewId()
        {
            int clientId = NewClientId();
            int earlier = StartAdministration(clientId, "ABAS-3 started on 3/1/2015");

            int id = StartAdministration(clientId, "ABAS-3 started on 3/14/2015", "Referral from school");

            Assert.NotEqual(earlier, id);
            var admin = service.GetAdministration(id);
            Assert.Equal(id, admin.AdministrationID);
            Assert.Equal(clientId, admin.ClientID);
            Assert.Equal("ABAS-3 started on 3/14/2015", admin.Title);
            Assert.Equal("Referral from school", admin.Description);
            Assert.Equal("Open", admin.Status);
            Assert.InRange(admin.DateCreated, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        }

        [Fact]
        public void TheOpenAndTheClosedListsHoldOnlyThatClientsAdministrationsOfThatStatus()
        {
            int clientId = NewClientId();
            int open = StartAdministration(clientId, "Open one");
            int closed = StartAdministration(clientId, "Closed one");
            formService.UpdateAdministrationStatus(closed, "Closed");
            StartAdministration(NewClientId(), "Another client's");

            // AdministrationsPage
            var openList = service.GetAdministrations("Open", clientId);
            var closedList = service.GetAdministrations("Closed", clientId);

            Assert.Equal(new[] { open }, openList.Select(a => a.AdministrationID));
            Assert.Equal("Open one", openList[0].Title);
            Assert.Equal(new[] { closed }, closedList.Select(a => a.AdministrationID));
            Assert.Equal("Closed", closedList[0].Status);
        }

        [Fact]
        public void RenamingAnAdministrationSavesTheNewTitleAndDescription()
        {
            int id = StartAdministration(NewClientId(), "Before");

            // AdministrationPage.SaveAdministrationButton_Click on the administration it loaded
            var admin = service.GetAdministration(id);
            admin.Title = "After";
            admin.Description = "Teacher and parent forms";
            service.UpdateAdministration(admin);

            var saved = service.GetAdministration(id);
            Assert.Equal("After", saved.Title);
            Assert.Equal("Teacher and parent forms", saved.Description);
            Assert.Equal("Open", saved.Status);
            Assert.InRange(saved.DateUpdated, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        }

        [Fact]
        public void AnAdministrationIsClosedAndReopened()
        {
            int clientId = NewClientId();
            int id = StartAdministration(clientId, "To close");

            formService.UpdateAdministrationStatus(id, "Closed");
            Assert.Equal("Closed", service.GetAdministration(id).Status);
            Assert.Empty(service.GetAdministrations("Open", clientId));

            formService.UpdateAdministrationStatus(id, "Open");
            Assert.Equal("Open", service.GetAdministration(id).Status);
            Assert.Empty(service.GetAdministrations("Closed", clientId));
        }

        [Fact]
        public void DeletingAnAdministrationRemovesItAndItsForms()
        {
            int clientId = NewClientId();
            int id = StartAdministration(clientId, "To delete");
            int kept = StartAdministration(clientId, "To keep");
            using (var conn = new SqlConnection(SqlHelper.GetConnectionString()))
            using (var cmd = new SqlCommand("INSERT INTO AdministrationForm (AdministrationID, FormID, Title, Status) VALUES (@Id, 'P521', 'Parent form', 'InProgress')", conn))
            {
                cmd.Parameters.AddWithValue("@Id", id);
                conn.Open();
                cmd.ExecuteNonQuery();
            }

            service.DeleteAdministration(id);

            Assert.Equal(0, service.GetAdministration(id).AdministrationID);
            Assert.Empty(formService.GetAdministrationFormsWithoutStatus(id));
            Assert.Equal(new[] { kept }, service.GetAdministrations("Open", clientId).Select(a => a.AdministrationID));
        }

        [Fact]
        public void AClientWithoutAdministrationsGetsEmptyListsAndNoLastId()
        {
            int clientId = NewClientId();

            Assert.Empty(service.GetAdministrations("Open", clientId));
            Assert.Empty(service.GetAdministrations("Closed", clientId));
            Assert.Equal(-1, service.GetLastCreatedAdministrationID(clientId));
            Assert.Equal(0, service.GetAdministration(-5).AdministrationID);
        }

        [Fact]
        public void ApostrophesInTitleAndDescriptionAreKeptAsTyped()
        {
            int id = StartAdministration(NewClientId(), "Mom's visit", "Teacher's and parent's forms");
            Assert.Equal("Mom's visit", service.GetAdministration(id).Title);

            var admin = service.GetAdministration(id);
            admin.Title = "Dad's visit";
            service.UpdateAdministration(admin);

            var saved = service.GetAdministration(id);
            Assert.Equal("Dad's visit", saved.Title);
            Assert.Equal("Teacher's and parent's forms", saved.Description);
        }
    }
}
