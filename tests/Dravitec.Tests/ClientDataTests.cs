/*
 * Checks ClientService against the test database. Clients are inserted, updated, searched and
 * deleted, and notes are added, edited and removed. Client rows are mostly read back with raw SQL
 * through TestDb.Rows, which lets a whole set of columns be compared in one assertion. Notes and
 * lookups of missing clients go through the service itself. Each test tags its client with a fresh
 * GUID, so names and alternate IDs from other tests sharing the database do not match.
 */
using System;
using Dravitec.Models;
using Dravitec.Services;
using Xunit;

namespace Dravitec.Tests
{
    /// <summary>
    /// Clients and their notes, through ClientService as CreateClientPage, ClientDetailsPage,
    /// AddNewClientNoteWindow and EditClientNoteWindow call it. GetClients, SearchClients and GetClient
    /// work out each found client's age with AgeCalculationHelper (WPF), so stored clients are read
    /// here with the tests' own queries.
    /// </summary>
    [Collection("Database")]
    public class ClientDataTests
    {
        private readonly ClientService service = new ClientService();

        // The client as CreateClientPage.SaveClient fills it in.
        private static ClientModel NewClient(string tag)
        {
            return new ClientModel
            {
                AlternateClientID = "ALT-" + tag, FirstName = "Dana", MiddleInitial = "K", LastName = "Last" + tag,
                Email = "dana@example.com", Gender = "Female", Ethnicity = "Asian", Language = "English",
                DateOfBirth = new DateTime(2010, 4, 9), IsActive = true
            };
        }

        [Fact]
        public void CreatingAClientStoresWhatTheNewClientPageFilledIn()
        {
            string tag = Guid.NewGuid().ToString("N");

            // InsertClient returns a success flag rather than the new ID, so the row is found
            // afterwards by its unique alternate ID.
            Assert.True(service.InsertClient(NewClient(tag)));

            var row = Assert.Single(TestDb.Rows("SELECT FirstName, MiddleInitial, LastName, Gender, DateOfBirth, Email, Ethnicity, " +
                "Language, IsActive, CreatedDate, LastUpdatedDate FROM Client WHERE AlternateClientID = @p0", "ALT-" + tag));
            // ArraySegment takes the first nine columns so they can be compared as one sequence;
            // the two timestamps follow separately because they depend on when the row was
            // written.
            Assert.Equal(new object[] { "Dana", "K", "Last" + tag, "Female", new DateTime(2010, 4, 9), "dana@example.com", "Asian", "English", true },
                         new ArraySegment<object>(row, 0, 9));
            Assert.InRange(Convert.ToDateTime(row[9]), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
            // A newly inserted client has no LastUpdatedDate, so the column comes back as DBNull.
            Assert.Equal(DBNull.Value, row[10]);
        }

        [Fact]
        public void EditingAClientOnItsProfileRewritesItsRow()
        {
            string tag = Guid.NewGuid().ToString("N");
            int id = TestDb.NewClient(NewClient(tag));

            // as ClientDetailsPage.SaveClient: every field from the screen, an unselected combo left null
            service.UpdateClient(new ClientModel
            {
                ClientID = id, AlternateClientID = "ALT-" + tag, FirstName = "Dane", MiddleInitial = "", LastName = "Last" + tag,
                Gender = "Male", Email = "dane@example.com", DateOfBirth = new DateTime(2011, 5, 10), IsActive = true
            });

            var row = Assert.Single(TestDb.Rows("SELECT FirstName, MiddleInitial, Gender, DateOfBirth, Email, Ethnicity, Language, " +
                "IsActive, LastUpdatedDate FROM Client WHERE ClientID = @p0", id));
            // The empty middle initial, and the ethnicity and language left null, all come back as
            // DBNull, so blank text is stored as NULL and not as an empty string.
            Assert.Equal(new object[] { "Dane", DBNull.Value, "Male", new DateTime(2011, 5, 10), "dane@example.com", DBNull.Value, DBNull.Value, true },
                         new ArraySegment<object>(row, 0, 8));
            Assert.InRange(Convert.ToDateTime(row[8]), DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        }

        [Fact]
        public void DeletingAClientRemovesItWithItsNotesAndAdministrations()
        {
            int id = TestDb.NewClient(NewClient(Guid.NewGuid().ToString("N")));
            // A note and an administration are attached to the client so the delete can be shown
            // to remove dependent rows too.
            service.InsertClientNote(new ClientNoteModel { ClientID = id, Note = "Called the school." });
            new AdministrationService().InsertAdministration(new AdministrationModel { ClientID = id, Title = "First", Status = "Open" });

            service.DeleteClient(id);

            // GetClient on a deleted ID returns an empty model with ClientID 0; the raw queries
            // below confirm no rows remain in any of the three tables.
            Assert.Equal(0, service.GetClient(id).ClientID);
            Assert.Empty(TestDb.Rows("SELECT ClientID FROM Client WHERE ClientID = @p0", id));
            Assert.Empty(TestDb.Rows("SELECT ClientNoteID FROM ClientNote WHERE ClientID = @p0", id));
            Assert.Empty(TestDb.Rows("SELECT AdministrationID FROM Administration WHERE ClientID = @p0", id));
        }

        [Fact]
        public void NotesAreAddedEditedAndDeletedForTheirClientOnly()
        {
            int id = TestDb.NewClient(NewClient(Guid.NewGuid().ToString("N")));
            int otherId = TestDb.NewClient(NewClient(Guid.NewGuid().ToString("N")));
            // A note on a second client must survive every edit and delete made to the first
            // client's notes.
            service.InsertClientNote(new ClientNoteModel { ClientID = otherId, Note = "Note on another client", LastUpdatedDate = DateTime.Now });

            // AddNewClientNoteWindow.SaveButton_Click
            service.InsertClientNote(new ClientNoteModel { ClientID = id, Note = "Mother called.\r\nWill return the form.", LastUpdatedDate = DateTime.Now });
            var note = Assert.Single(service.GetClientNotes(id));
            // The line break inside the note text must come back unchanged.
            Assert.Equal("Mother called.\r\nWill return the form.", note.Note);
            Assert.Equal(id, note.ClientID);
            // Only the presence of LastUpdatedDate is checked, not its value.
            Assert.NotNull(note.LastUpdatedDate);

            // EditClientNoteWindow.SaveButton_Click, then DeleteButton_Click
            service.UpdateClientNote(new ClientNoteModel { ClientID = id, ClientNoteID = note.ClientNoteID, Note = "Form returned.", LastUpdatedDate = DateTime.Now });
            Assert.Equal("Form returned.", service.GetClientNote(note.ClientNoteID).Note);
            Assert.Equal("Form returned.", Assert.Single(service.GetClientNotes(id)).Note);
            // The update runs inside TestDb.UnderKoreanCulture, without a LastUpdatedDate, and
            // must still save the new text.
            TestDb.UnderKoreanCulture(() => service.UpdateClientNote(new ClientNoteModel { ClientID = id, ClientNoteID = note.ClientNoteID, Note = "Edited on a Korean PC." }));
            Assert.Equal("Edited on a Korean PC.", service.GetClientNote(note.ClientNoteID).Note);

            service.DeleteClientNote(note.ClientNoteID);
            Assert.Empty(service.GetClientNotes(id));
            // A deleted note reads back as an empty model with ClientNoteID 0.
            Assert.Equal(0, service.GetClientNote(note.ClientNoteID).ClientNoteID);
            Assert.Equal("Note on another client", Assert.Single(service.GetClientNotes(otherId)).Note);
        }

        [Fact]
        public void SearchLooksOnlyAtTheNamesOfActiveClients()
        {
            string tag = Guid.NewGuid().ToString("N");
            var client = NewClient(tag);
            client.Email = "mail" + tag + "@example.com";
            client.AlternateClientID = "ALT-" + tag;
            client.LastName = "Smith";
            client.FirstName = "Name" + tag;
            // Only the first name carries the tag; the last name is a common one, so a search for
            // the tag could only succeed through the first name.
            client.ClientID = TestDb.NewClient(client);

            // neither the alternate ID nor the e-mail is searched
            Assert.Empty(service.SearchClients("ALT-" + tag));
            Assert.Empty(service.SearchClients("mail" + tag));

            // a client made inactive is found neither by name nor by id
            client.IsActive = false;
            // UpdateClient writes IsActive, so the client is inactive from here on and searching
            // by the full tag or by a prefix of the first name finds nothing.
            service.UpdateClient(client);
            Assert.Empty(service.SearchClients(tag));
            Assert.Empty(service.SearchClients("Name" + tag.Substring(0, 10)));
            // GetClient skips inactive clients as well, returning an empty model with ID 0.
            Assert.Equal(0, service.GetClient(client.ClientID).ClientID);
        }

        [Fact]
        public void ApostrophesInNamesNotesAndEmailDoNotBreakTheStatements()
        {
            string tag = Guid.NewGuid().ToString("N");
            var client = NewClient(tag);
            client.FirstName = "D'Arcy";
            client.LastName = "O'Brien";
            client.Ethnicity = "Other";
            client.ClientID = TestDb.NewClient(client);

            // The names carry apostrophes from creation, and the e-mail gets one only through this
            // update.
            client.Email = "o'brien@example.com";
            service.UpdateClient(client);
            var row = TestDb.Rows("SELECT FirstName, LastName, Email FROM Client WHERE ClientID = @p0", client.ClientID)[0];
            Assert.Equal(new object[] { "D'Arcy", "O'Brien", "o'brien@example.com" }, row);

            service.InsertClientNote(new ClientNoteModel { ClientID = client.ClientID, Note = "Client's father called." });
            var note = Assert.Single(service.GetClientNotes(client.ClientID));
            Assert.Equal("Client's father called.", note.Note);
            // A note with an apostrophe goes through both InsertClientNote and UpdateClientNote.
            service.UpdateClientNote(new ClientNoteModel { ClientID = client.ClientID, ClientNoteID = note.ClientNoteID, Note = "Father's form returned." });
            Assert.Equal("Father's form returned.", Assert.Single(service.GetClientNotes(client.ClientID)).Note);
        }
    }
}
