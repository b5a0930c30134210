/*
 * Loads every row of the Form table into FormModel objects, sorted by MinimumAge and then by
 * FormName. It uses the same pattern as the other services: one connection per call, and any
 * exception is passed to ExceptionHelper.LogAndThrowException.
 */
using Dravitec.Models;
using System;
using System.Collections.ObjectModel;
using Dravitec.Helpers;
using System.Data.SqlClient;

namespace Dravitec.Services {
    class FormService {
        public ObservableCollection<FormModel> GetForms() {
            ObservableCollection<FormModel> forms = new ObservableCollection<FormModel>();
            try {
                string sql = "SELECT * FROM Form ";
                // MinimumAge only sets the order and is not copied into the model. Two forms with
                // equal MinimumAge are ordered alphabetically by FormName.
                string orderBy = " ORDER BY MinimumAge, FormName";
                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand comm = new SqlCommand((sql + orderBy), conn)) {
                        comm.CommandType = System.Data.CommandType.Text;
                        conn.Open();
                        SqlDataReader dr = comm.ExecuteReader();
                        while (dr.Read()) {
                            FormModel model = new FormModel();
                            // FormID is stored as a string via ToString whatever its column type.
                            // A NULL FormID or FormName leaves that property at its default.
                            if (dr["FormID"] != DBNull.Value)
                                model.FormID = dr["FormID"].ToString();

                            if (dr["FormName"] != DBNull.Value)
                                model.FormName = dr["FormName"].ToString();

                            forms.Add(model);
                        }
                    }
                }
            } catch(Exception ex) {
                // If the helper returns instead of throwing, the list as filled up to the failure
                // is returned.
                ExceptionHelper.LogAndThrowException(ex);
            }
            return forms;
        }  
    }
}
