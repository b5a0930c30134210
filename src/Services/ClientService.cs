/*
 * Reads and writes client and client-note records in a SQL Server database, and turns notes into
 * printable PDF files. Every data method opens its own connection from
 * SqlHelper.GetConnectionString, runs one text command, and passes any exception to
 * ExceptionHelper.LogAndThrowException. The readers fill ClientModel and ClientNoteModel objects
 * column by column, and also derive display strings and ages with the date and age helpers. For
 * printing, one client and its notes are rendered into an HTML template and written to the output
 * folder. That HTML is converted to PDF there, and both files are then moved into the temp and
 * reports folders, in that order, before the PDF is opened.
 */
using System;
using System.Data.SqlClient;
using System.Collections.ObjectModel;
using Dravitec.Models;
using Dravitec.Helpers;
using System.Configuration;
using Dravitec.Views;
using System.Windows;
using System.IO;
using System.Data;
using System.Reflection;
using System.Text;
using System.Diagnostics;

namespace Dravitec.Services
{
    /// <summary>
    /// Holds no database state between calls. The only fields are the four folder paths, all built
    /// from the directory of the running assembly, so they depend on where the program is installed
    /// and not on the working directory.
    /// </summary>
    class ClientService
    {
        // Folder locations.
        private string templateFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Content\Templates\";
        /// <summary>
        /// Working folder where the HTML is first written and where the PDF converter is told to
        /// put its output; both files are moved out of it after conversion.
        /// </summary>
        private string outputFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
        /// <summary>
        /// Destination for the HTML file once its PDF exists.
        /// </summary>
        private string tempFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\temp\";
        /// <summary>
        /// Destination for the finished PDF, which is then opened from this folder.
        /// </summary>
        private string viewFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\reports\";

        /// <summary>
        /// Returns true when the INSERT reports at least one affected row. If LogAndThrowException
        /// returns instead of throwing, result is still 0 and the method returns false.
        /// </summary>
        public bool InsertClient(ClientModel model)
        {
            // Starts at 0 so that any path that never reaches ExecuteNonQuery falls through to the
            // false branch.
            int result = 0;

            try
            {
                // The column list and the value list must stay in the same order. Values are
                // joined only by commas with no quotes added here, so each helper call must return
                // a complete SQL literal. Convert.ToInt32 turns IsActive true into 1 and false
                // into 0. ClientID, CreatedDate and LastUpdatedDate are not supplied by this
                // statement.
                string sql = "INSERT INTO Client (AlternateClientID, FirstName, MiddleInitial, LastName, Gender, DateOfBirth, Ethnicity, "
                    + "Language, Email, IsActive) VALUES ("
                    + SqlHelper.CheckStringForNull(model.AlternateClientID) + ","
                    + SqlHelper.CheckStringForNull(model.FirstName) + ","
                    + SqlHelper.CheckStringForNull(model.MiddleInitial) + ","
                    + SqlHelper.CheckStringForNull(model.LastName) + ","
                    + SqlHelper.CheckStringForNull(model.Gender) + ","
                    + DateControlHelper.GetAnsiDateStringForSave(model.DateOfBirth, false) + ","
                    + SqlHelper.CheckStringForNull(model.Ethnicity) + ","
                    + SqlHelper.CheckStringForNull(model.Language) + ","
                    + SqlHelper.CheckStringForNull(model.Email) + ","
                    + Convert.ToInt32(model.IsActive) + ")";

                // Both using blocks dispose the command and then the connection, even when the
                // command throws.
                using (SqlConnection con = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(sql, con))
                {
                    cmd.CommandType = CommandType.Text;
                    con.Open();
                    // ExecuteNonQuery returns the number of rows affected, so a one-row insert
                    // gives 1.
                    result = cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            // Maps the row count to a success flag: 0 or below means nothing was inserted.
            if (result <= 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Overwrites every editable column of one client and stamps LastUpdatedDate with the
        /// current local time. No row count is checked, so an unknown ClientID changes nothing and
        /// reports nothing.
        /// </summary>
        public void UpdateClient(ClientModel model)
        {
            try
            {
                // Email is built differently from the other text columns. A null Email is stored
                // as an empty quoted string instead of going through CheckStringForNull, and any
                // single quote is doubled, so o'neil@x becomes 'o''neil@x'. The date helper
                // receives false for DateOfBirth but true for the timestamp.
                string sqlUpdate = "UPDATE Client SET AlternateClientID = "
                    + SqlHelper.CheckStringForNull(model.AlternateClientID) + ", "
                    + "FirstName = " + SqlHelper.CheckStringForNull(model.FirstName) + ", "
                    + "MiddleInitial = " + SqlHelper.CheckStringForNull(model.MiddleInitial) + ", "
                    + "LastName = " + SqlHelper.CheckStringForNull(model.LastName) + ", "
                    + "Gender = " + SqlHelper.CheckStringForNull(model.Gender) + ", "
                    + "DateOfBirth = " + DateControlHelper.GetAnsiDateStringForSave(model.DateOfBirth, false) + ", "
                    + "Email = '" + (model.Email ?? string.Empty).Replace("'", "''") + "', "
                    + "IsActive = " + Convert.ToInt32(model.IsActive).ToString() + ", "
                    + "LastUpdatedDate = " + DateControlHelper.GetAnsiDateStringForSave(DateTime.Now, true) + ", "
                    + "Ethnicity = " + SqlHelper.CheckStringForNull(model.Ethnicity) + ", "
                    + "Language = " + SqlHelper.CheckStringForNull(model.Language);
                // Kept as a separate string and appended last, so the SET list must end without a
                // trailing comma.
                string sqlWhere = " WHERE ClientID = " + model.ClientID.ToString();

                using (SqlConnection con = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(sqlUpdate + sqlWhere, con))
                {
                    cmd.CommandType = CommandType.Text;
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Removes the client row itself rather than setting IsActive to 0. ClientNote rows with
        /// the same ClientID are not touched by this statement.
        /// </summary>
        public void DeleteClient(int clientID)
        {
            try
            {
                string sqlDelete = "DELETE FROM Client ";
                string sqlWhere = " WHERE ClientID = " + clientID.ToString();

                using (SqlConnection con = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(sqlDelete + sqlWhere, con))
                {
                    cmd.CommandType = CommandType.Text;
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Returns only active clients, newest CreatedDate first. When no rows match, the result is
        /// an empty collection, not null.
        /// </summary>
        public ObservableCollection<ClientModel> GetClients()
        {
            ObservableCollection<ClientModel> collection = new ObservableCollection<ClientModel>();

            try
            {
                string sqlSelect = "SELECT * FROM Client ";
                string sqlWhere = " WHERE IsActive = 1";
                string sqlOrderBy = " ORDER BY CreatedDate DESC";

                using (SqlConnection con = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(sqlSelect + sqlWhere + sqlOrderBy, con))
                {
                    cmd.CommandType = CommandType.Text;
                    con.Open();

                    // Columns are read by name through the reader's indexer, so the SELECT *
                    // result must contain every name used below.
                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        ClientModel model = new ClientModel();

                        // Each column is copied only when it is not DBNull, so a NULL column
                        // leaves the model's default value in place.
                        if (reader["ClientID"] != DBNull.Value)
                            model.ClientID = Convert.ToInt32(reader["ClientID"]);

                        if (reader["AlternateClientID"] != DBNull.Value)
                            model.AlternateClientID = reader["AlternateClientID"].ToString();


                        if (reader["FirstName"] != DBNull.Value)
                            model.FirstName = reader["FirstName"].ToString();

                        if (reader["MiddleInitial"] != DBNull.Value)
                            model.MiddleInitial = reader["MiddleInitial"].ToString();

                        if (reader["LastName"] != DBNull.Value)
                            model.LastName = reader["LastName"].ToString();

                        // Built after both name parts are read. A null part concatenates as empty,
                        // so FirstName Ann with a NULL LastName gives "Ann " with a trailing
                        // space.
                        model.ClientName = model.FirstName + " " + model.LastName;

                        if (reader["Gender"] != DBNull.Value)
                            model.Gender = reader["Gender"].ToString();

                        if (reader["Ethnicity"] != DBNull.Value)
                            model.Ethnicity = reader["Ethnicity"].ToString();

                        if (reader["Language"] != DBNull.Value)
                            model.Language = reader["Language"].ToString();


                        if (reader["DateOfBirth"] != DBNull.Value)
                            model.DateOfBirth = Convert.ToDateTime(reader["DateOfBirth"]);

                        // Reset for every row so that a client without a birth date gets 0 years
                        // and 0 months rather than the previous row's values.
                        int years = 0;
                        int months = 0;
                        int residue = 0;

                        // Age is measured against today's date, so the same row yields different
                        // ages on different days.
                        if (model.DateOfBirth.HasValue)
                            AgeCalculationHelper.CalculateClientAge(System.DateTime.Today, model.DateOfBirth.Value, out years, out months, out residue, false);

                        model.AgeInYears = years;
                        model.AgeInMonths = months;

                        if (reader["Email"] != DBNull.Value)
                            model.Email = reader["Email"].ToString();

                        if (reader["IsActive"] != DBNull.Value)
                            model.IsActive = Convert.ToBoolean(reader["IsActive"]);

                        // The display string is set only when CreatedDate has a value; otherwise
                        // it keeps the model's default.
                        if (reader["CreatedDate"] != DBNull.Value)
                        {
                            model.DateCreated = Convert.ToDateTime(reader["CreatedDate"]);
                            model.DateCreatedString = DateControlHelper.getDateDisplayFormat(model.DateCreated);
                        }

                        if (reader["LastUpdatedDate"] != DBNull.Value)
                        {
                            model.DateLastUpdated = Convert.ToDateTime(reader["LastUpdatedDate"]);
                            model.DateLastUpdatedString = DateControlHelper.getDateDisplayFormat(model.DateLastUpdated);
                        }

                        collection.Add(model);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            return collection;
        }

        /// <summary>
        /// Matches active clients whose first or last name contains searchString anywhere. For
        /// example "an" matches both Ann and Dan. A null or empty searchString becomes %%, which
        /// matches every non-NULL name.
        /// </summary>
        public ObservableCollection<ClientModel> SearchClients(string searchString)
        {
            ObservableCollection<ClientModel> collection = new ObservableCollection<ClientModel>();

            try
            {
                string sqlSelect = "SELECT * FROM Client ";
                string sqlWhere = " WHERE IsActive = 1 AND ((FirstName LIKE @search) OR (LastName LIKE @search))";
                string sqlOrderBy = " ORDER BY CreatedDate DESC";

                using (SqlConnection con = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(sqlSelect + sqlWhere + sqlOrderBy, con))
                {
                    cmd.CommandType = CommandType.Text;
                    // One parameter serves both LIKE comparisons. The search text is sent as a
                    // value, so a quote in it needs no escaping, though % and _ inside it still
                    // act as LIKE wildcards.
                    cmd.Parameters.AddWithValue("@search", "%" + searchString + "%");
                    con.Open();

                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        ClientModel model = new ClientModel();

                        if (reader["ClientID"] != DBNull.Value)
                            model.ClientID = Convert.ToInt32(reader["ClientID"]);

                        if (reader["AlternateClientID"] != DBNull.Value)
                            model.AlternateClientID = reader["AlternateClientID"].ToString();


                        if (reader["FirstName"] != DBNull.Value)
                            model.FirstName = reader["FirstName"].ToString();

                        if (reader["MiddleInitial"] != DBNull.Value)
                            model.MiddleInitial = reader["MiddleInitial"].ToString();

                        if (reader["LastName"] != DBNull.Value)
                            model.LastName = reader["LastName"].ToString();

                        model.ClientName = model.FirstName + " " + model.LastName;

                        if (reader["Gender"] != DBNull.Value)
                            model.Gender = reader["Gender"].ToString();

                        if (reader["Ethnicity"] != DBNull.Value)
                            model.Ethnicity = reader["Ethnicity"].ToString();

                        if (reader["Language"] != DBNull.Value)
                            model.Language = reader["Language"].ToString();


                        if (reader["DateOfBirth"] != DBNull.Value)
                            model.DateOfBirth = Convert.ToDateTime(reader["DateOfBirth"]);

                        int years = 0;
                        int months = 0;
                        int residue = 0;

                        if (model.DateOfBirth.HasValue)
                            AgeCalculationHelper.CalculateClientAge(System.DateTime.Today, model.DateOfBirth.Value, out years, out months, out residue, false);

                        model.AgeInYears = years;
                        model.AgeInMonths = months;

                        if (reader["Email"] != DBNull.Value)
                            model.Email = reader["Email"].ToString();

                        if (reader["IsActive"] != DBNull.Value)
                            model.IsActive = Convert.ToBoolean(reader["IsActive"]);

                        // Unlike GetClients, this reader sets only DateCreated and
                        // DateLastUpdated, not their display strings, so those strings keep the
                        // model's default.
                        if (reader["CreatedDate"] != DBNull.Value)
                            model.DateCreated = Convert.ToDateTime(reader["CreatedDate"]);

                        if (reader["LastUpdatedDate"] != DBNull.Value)
                            model.DateLastUpdated = Convert.ToDateTime(reader["LastUpdatedDate"]);

                        collection.Add(model);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            return collection;
        }

        /// <summary>
        /// Returns a new ClientModel in every case. If the ID does not exist or the client is
        /// inactive, the caller gets a model whose properties are all defaults. This is the only
        /// client reader that also fills DateOfBirthString.
        /// </summary>
        public ClientModel GetClient(int clientID)
        {
            ClientModel model = new ClientModel();

            try
            {
                string sqlSelect = "SELECT * FROM Client ";
                string sqlWhere = " WHERE IsActive = 1 AND ClientID = " + clientID.ToString();
                string sqlOrderBy = " ORDER BY CreatedDate DESC";

                using (SqlConnection con = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(sqlSelect + sqlWhere + sqlOrderBy, con))
                {
                    cmd.CommandType = CommandType.Text;
                    con.Open();

                    SqlDataReader reader = cmd.ExecuteReader();

                    // Uses if rather than while, so only the first returned row is read.
                    if (reader.Read())
                    {
                        if (reader["ClientID"] != DBNull.Value)
                            model.ClientID = Convert.ToInt32(reader["ClientID"]);

                        if (reader["AlternateClientID"] != DBNull.Value)
                            model.AlternateClientID = reader["AlternateClientID"].ToString();


                        if (reader["FirstName"] != DBNull.Value)
                            model.FirstName = reader["FirstName"].ToString();

                        if (reader["MiddleInitial"] != DBNull.Value)
                            model.MiddleInitial = reader["MiddleInitial"].ToString();

                        if (reader["LastName"] != DBNull.Value)
                            model.LastName = reader["LastName"].ToString();

                        model.ClientName = model.FirstName + " " + model.LastName;

                        if (reader["Gender"] != DBNull.Value)
                            model.Gender = reader["Gender"].ToString();

                        if (reader["Ethnicity"] != DBNull.Value)
                            model.Ethnicity = reader["Ethnicity"].ToString();

                        if (reader["Language"] != DBNull.Value)
                            model.Language = reader["Language"].ToString();


                        if (reader["DateOfBirth"] != DBNull.Value)
                        {
                            model.DateOfBirth = Convert.ToDateTime(reader["DateOfBirth"]);
                            model.DateOfBirthString = DateControlHelper.getDateDisplayFormat(model.DateOfBirth);
                        }

                        int years = 0;
                        int months = 0;
                        int residue = 0;

                        if (model.DateOfBirth.HasValue)
                            AgeCalculationHelper.CalculateClientAge(System.DateTime.Today, model.DateOfBirth.Value, out years, out months, out residue, false);

                        model.AgeInYears = years;
                        model.AgeInMonths = months;

                        if (reader["Email"] != DBNull.Value)
                            model.Email = reader["Email"].ToString();

                        if (reader["IsActive"] != DBNull.Value)
                            model.IsActive = Convert.ToBoolean(reader["IsActive"]);

                        if (reader["CreatedDate"] != DBNull.Value)
                        {
                            model.DateCreated = Convert.ToDateTime(reader["CreatedDate"]);
                            model.DateCreatedString = DateControlHelper.getDateDisplayFormat(model.DateCreated);
                        }

                        if (reader["LastUpdatedDate"] != DBNull.Value)
                        {
                            model.DateLastUpdated = Convert.ToDateTime(reader["LastUpdatedDate"]);
                            model.DateLastUpdatedString = DateControlHelper.getDateDisplayFormat(model.DateLastUpdated);
                        }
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
        /// Adds one note for the given client. Only ClientID and Note are written, so any timestamp
        /// on the new row comes from the database side.
        /// </summary>
        public void InsertClientNote(ClientNoteModel model)
        {
            try
            {
                string sqlInsert = "INSERT INTO ClientNote (ClientID, Note) VALUES ("
                    + SqlHelper.CheckIntForNull(model.ClientID) + ","
                    + SqlHelper.CheckStringForNull(model.Note) + ")";


                using (SqlConnection con = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(sqlInsert, con))
                {
                    cmd.CommandType = CommandType.Text;
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Changes only the note text and stamps LastUpdatedDate with the local time, which moves
        /// the note to the top of GetClientNotes' ordering. The note's ClientID is left as it was.
        /// </summary>
        public void UpdateClientNote(ClientNoteModel model)
        {
            try
            {
                string sqlUpdate = "UPDATE ClientNote SET Note = "
                    + SqlHelper.CheckStringForNull(model.Note) + ", "
                    + "LastUpdatedDate = "
                    + DateControlHelper.GetAnsiDateStringForSave(DateTime.Now, true);
                string sqlWhere = " WHERE ClientNoteID = " + model.ClientNoteID.ToString();

                using (SqlConnection con = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(sqlUpdate + sqlWhere, con))
                {
                    cmd.CommandType = CommandType.Text;
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Deletes a single note by its own ID. No row count is returned or checked.
        /// </summary>
        public void DeleteClientNote(int clientNoteID)
        {
            try
            {
                string sqlDelete = "DELETE FROM ClientNote ";
                string sqlWhere = " WHERE ClientNoteID = " + clientNoteID.ToString();

                var connectionstring = ConfigurationManager.ConnectionStrings["Dravitec"];

                using (SqlConnection con = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(sqlDelete + sqlWhere, con))
                {
                    cmd.CommandType = CommandType.Text;
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Returns every note for the client, most recently updated first, with no active filter.
        /// An unknown client yields an empty collection.
        /// </summary>
        public ObservableCollection<ClientNoteModel> GetClientNotes(int clientID)
        {
            ObservableCollection<ClientNoteModel> collection = new ObservableCollection<ClientNoteModel>();

            try
            {
                string sqlSelect = "SELECT * FROM ClientNote ";
                string sqlWhere = " WHERE ClientID = " + clientID.ToString();
                string sqlOrderBy = " ORDER BY LastUpdatedDate DESC";

                using (SqlConnection con = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(sqlSelect + sqlWhere + sqlOrderBy, con))
                {
                    cmd.CommandType = CommandType.Text;
                    con.Open();

                    SqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        ClientNoteModel model = new ClientNoteModel();

                        if (reader["ClientNoteID"] != DBNull.Value)
                            model.ClientNoteID = Convert.ToInt32(reader["ClientNoteID"]);

                        if (reader["ClientID"] != DBNull.Value)
                            model.ClientID = Convert.ToInt32(reader["ClientID"]);

                        if (reader["Note"] != DBNull.Value)
                            model.Note = reader["Note"].ToString();

                        if (reader["LastUpdatedDate"] != DBNull.Value)
                        {
                            model.LastUpdatedDate = Convert.ToDateTime(reader["LastUpdatedDate"]);
                            // Only this list reader fills LastUpdatedDateString; GetClientNote
                            // leaves it at its default.
                            model.LastUpdatedDateString = DateControlHelper.getDateDisplayFormat(model.LastUpdatedDate);
                        }

                        collection.Add(model);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }

            return collection;
        }

        /// <summary>
        /// Returns a blank ClientNoteModel when no note has this ID, so the caller still gets an
        /// object rather than null.
        /// </summary>
        public ClientNoteModel GetClientNote(int clientNoteID)
        {
            ClientNoteModel model = new ClientNoteModel();

            try
            {
                string sqlSelect = "SELECT * FROM ClientNote ";
                string sqlWhere = " WHERE ClientNoteID = " + clientNoteID.ToString();
                string sqlOrderBy = " ORDER BY LastUpdatedDate DESC";

                using (SqlConnection con = new SqlConnection(SqlHelper.GetConnectionString()))
                using (SqlCommand cmd = new SqlCommand(sqlSelect + sqlWhere + sqlOrderBy, con))
                {
                    cmd.CommandType = CommandType.Text;
                    con.Open();

                    SqlDataReader reader = cmd.ExecuteReader();

                    if (reader.Read())
                    {
                        if (reader["ClientNoteID"] != DBNull.Value)
                            model.ClientNoteID = Convert.ToInt32(reader["ClientNoteID"]);

                        if (reader["ClientID"] != DBNull.Value)
                            model.ClientID = Convert.ToInt32(reader["ClientID"]);

                        if (reader["Note"] != DBNull.Value)
                            model.Note = reader["Note"].ToString();

                        if (reader["LastUpdatedDate"] != DBNull.Value)
                            model.LastUpdatedDate = Convert.ToDateTime(reader["LastUpdatedDate"]);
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
        /// Builds a PDF of all notes for one client and opens it. The steps must run in this order:
        /// the HTML is written to outputFolder, converted there, and only after that are both files
        /// moved out.
        /// </summary>
        public void GeneratePrintAllNotes(int clientID)
        {
            try
            {
                // Both lookups use the same clientID. GetClient only returns active clients, but
                // GetClientNotes does not filter on IsActive.
                ClientModel model = GetClient(clientID);
                model.ClientNotes = GetClientNotes(clientID);

                string fileName = GeneratePrintAllNotesHtml(model, true);
                string pdfFileName = string.Empty;

                // Receives only the bare HTML file name plus outputFolder, and reports the PDF's
                // file name through the out parameter.
                DosCommandHelper.ConvertHtmlToPdf(fileName, this.outputFolder, out pdfFileName);

                // MoveFile is given the full source path, the destination folder and the file
                // name. The HTML is moved only after conversion because the converter reads it
                // from outputFolder.
                FileHelper.MoveFile(outputFolder + fileName, this.tempFolder, fileName);
                FileHelper.MoveFile(outputFolder + pdfFileName, this.viewFolder, pdfFileName);

                // Starting a process with a document path opens it in whatever program the system
                // associates with PDF files.
                System.Diagnostics.Process.Start(viewFolder + pdfFileName);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }

        /// <summary>
        /// Prints a single note through the same HTML generator by wrapping it in a one-item
        /// collection. Passing false makes the generator add the note's ID to the file name.
        /// </summary>
        public void GeneratePrintNote(int clientID, int clientNoteID)
        {
            try
            {
                ClientModel clientModel = GetClient(clientID);
                clientModel.ClientNotes = new ObservableCollection<ClientNoteModel>();
                // If the note ID does not exist, GetClientNote returns a blank model and that
                // blank note is what gets printed.
                clientModel.ClientNotes.Add(GetClientNote(clientNoteID));

                string fileName = GeneratePrintAllNotesHtml(clientModel, false);
                string pdfFileName = string.Empty;

                DosCommandHelper.ConvertHtmlToPdf(fileName, this.outputFolder, out pdfFileName);

                FileHelper.MoveFile(outputFolder + fileName, this.tempFolder, fileName);
                FileHelper.MoveFile(outputFolder + pdfFileName, this.viewFolder, pdfFileName);

                System.Diagnostics.Process.Start(viewFolder + pdfFileName);
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
        }
        /// <summary>
        /// Fills the ClientNotes.html template for one client and writes it to outputFolder. It
        /// returns only the file name, not the full path, and callers join it to outputFolder
        /// themselves. If an exception is handled and control returns, the name built so far, or an
        /// empty string, is returned.
        /// </summary>
        public string GeneratePrintAllNotesHtml(ClientModel model, bool printAll)
        {
            string fileName = "";
            try
            {
                // Uses the alternate ID when it is not null and falls back to ClientID otherwise.
                // With a null alternate ID and ClientID 42, the name is clientNotes_42.html, or
                // clientNote_42_7.html for note 7. An empty alternate ID is not null, so it gives
                // clientNotes_.html.
                string afid = (model.AlternateClientID == null ? model.ClientID.ToString() : model.AlternateClientID);
                if (printAll)
                {
                    fileName = "clientNotes_" + afid + ".html";
                }
                else
                {
                    // In single-note mode the collection must hold at least one note, because the
                    // first one supplies the ID in the name.
                    fileName = "clientNote_" + afid + "_" + model.ClientNotes[0].ClientNoteID + ".html";
                }

                string fromFileName = templateFolder + "ClientNotes.html";


                string allText = File.ReadAllText(fromFileName);

                StringBuilder sb = new StringBuilder();
                // Each note becomes one table row containing its formatted date and its text.
                // Environment.NewLine sequences are turned into <br /> so line breaks survive in
                // HTML, and the text is otherwise inserted unchanged. Replace is called on each
                // Note, so every note needs non-null text.
                if (model.ClientNotes.Count > 0)
                {
                    for (int i = 0; i < model.ClientNotes.Count; i++)
                    {
                        sb.Append("<tr><td class=\"noteHeaderDate\">" + DateControlHelper.getDateDisplayFormat(model.ClientNotes[i].LastUpdatedDate) + "</td><td class=\"noteHeaderNote\"><div class=\"noteTextDiv\">" + model.ClientNotes[i].Note.Replace(Environment.NewLine, "<br />") + "</div></td></tr>");
                    }
                }
                // The {ID} placeholder takes AlternateClientID directly rather than the fallback
                // used for the file name. When that value is null, string.Replace removes the
                // placeholder entirely.
                string altClientId = model.AlternateClientID;

                allText = allText.Replace("{ID}", altClientId);
                allText = allText.Replace("{Name}", model.ClientName);
                allText = allText.Replace("{Gender}", model.Gender);
                allText = allText.Replace("{DateOfBirth}", DateControlHelper.getDateDisplayFormat(model.DateOfBirth));
                // All placeholders are replaced wherever they occur in the template, not just at
                // their first occurrence.
                allText = allText.Replace("{NoteRec}", sb.ToString());

                ReportService rs = new ReportService();
                // The footer text comes from ReportService, so the notes print shares whatever
                // footer that service provides.
                allText = allText.Replace("{Footer}", rs.getFooterText());

                string toFileName = this.outputFolder + fileName;

                // Any earlier print with the same name is removed first, so re-printing a client
                // replaces the previous HTML.
                if (File.Exists(toFileName))
                    File.Delete(toFileName);

                using (FileStream stream = new FileStream(toFileName, FileMode.Create))
                using (StreamWriter sw = new StreamWriter(stream, UTF8Encoding.UTF8))
                {
                    sw.WriteLine(allText);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            // The bare name is returned so callers can build both the source path in outputFolder
            // and the destination paths for the move.
            return fileName;
        }
    }
}
