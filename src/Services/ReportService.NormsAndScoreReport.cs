/*
 * Builds score reports from a norms database and HTML templates. Public lookups turn a form name
 * and an examinee age into an age-group label, then query SQL Server tables for composite scores,
 * strength and weakness criteria, domain-comparison critical values and base rates, and scatter
 * critical values and base rates. Each lookup opens its own connection and copies columns into a
 * fresh result object; when several rows match, later rows overwrite earlier non-null values.
 * GenerateScoreReport drives the report path: it loads the report data, fills the Top and Bottom
 * templates (with the examinee section spliced in), writes the HTML, converts it to PDF, moves
 * both files and opens the PDF. Errors go to ExceptionHelper.LogAndThrowException, and the default
 * value after each catch is returned only if that call returns normally.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using Dravitec.Helpers;
using Dravitec.Models;

namespace Dravitec.Services
{
    public partial class ReportService
    {
        /// <summary>
        /// Maps a form name and an age in years and months to the age-group label used as the
        /// AgeGroup key in the norms tables. Each form family has its own banding; for example,
        /// ("Parent/Primary Caregiver", 1, 5) gives "1y4m-1y7m" and ("Parent", 14, 0) gives
        /// "13y-14y". The comparisons use the non-short-circuit &amp; and |, which gives the same
        /// results here because every operand is a plain comparison.
        /// </summary>
        public string getNormsAgeGroup(string form, int ageInYears, int ageInMonths)
        {
            // Stays empty when the form is not one of the listed names or the age has no case,
            // such as "Teacher/Daycare Provider" at age 1 or "Parent" at age 22. An empty label
            // then matches only rows whose AgeGroup is empty.
            string ageGroup = "";
            try {
                // The early-childhood parent form covers ages 0 to 5. Years 0 and 1 split into
                // four-month bands, years 2 to 4 into half-years, and year 5 is one band.
                if (form == "Parent/Primary Caregiver") {
                    switch (ageInYears) {
                        case 0:
                            // Any month that fails both tests, including values above 11 or below
                            // 0, falls to the last band. For example, 0y9m gives "0y8m-0y11m".
                            if ((ageInMonths >= 0 & ageInMonths <= 3)) {
                                ageGroup = "0y0m-0y3m";
                            }
                            else if ((ageInMonths >= 4 & ageInMonths <= 7)) {
                                ageGroup = "0y4m-0y7m";
                            }
                            else {
                                ageGroup = "0y8m-0y11m";
                            }

                            break;
                        case 1:
                            if ((ageInMonths >= 0 & ageInMonths <= 3)) {
                                ageGroup = "1y0m-1y3m";
                            }
                            else if ((ageInMonths >= 4 & ageInMonths <= 7)) {
                                ageGroup = "1y4m-1y7m";
                            }
                            else {
                                ageGroup = "1y8m-1y11m";
                            }

                            break;
                        case 2:
                            // Half-year split: month 5 still belongs to the first half, and month
                            // 6 opens the second, so 2y6m gives "2y6m-2y11m".
                            if ((ageInMonths >= 0 & ageInMonths <= 5)) {
                                ageGroup = "2y0m-2y5m";
                            }
                            else {
                                ageGroup = "2y6m-2y11m";
                            }

                            break;
                        case 3:
                            if ((ageInMonths >= 0 & ageInMonths <= 5)) {
                                ageGroup = "3y0m-3y5m";
                            }
                            else {
                                ageGroup = "3y6m-3y11m";
                            }

                            break;

                        case 4:
                            if ((ageInMonths >= 0 & ageInMonths <= 5)) {
                                ageGroup = "4y0m-4y5m";
                            }
                            else {
                                ageGroup = "4y6m-4y11m";
                            }

                            break;
                        // Age 5 ignores the month entirely. Years above 5 match no case and leave
                        // the label empty.
                        case 5:
                            ageGroup = "5y0m-5y11m";
                            break;
                    }
                }
                else if (form == "Teacher/Daycare Provider") {
                    switch (ageInYears) {
                        case 2:
                            if ((ageInMonths >= 0 & ageInMonths <= 5)) {
                                ageGroup = "2y0m-2y5m";
                            }
                            else {
                                ageGroup = "2y6m-2y11m";
                            }

                            break;
                        case 3:
                            if ((ageInMonths >= 0 & ageInMonths <= 5)) {
                                ageGroup = "3y0m-3y5m";
                            }
                            else {
                                ageGroup = "3y6m-3y11m";
                            }

                            break;

                        case 4:
                            if ((ageInMonths >= 0 & ageInMonths <= 5)) {
                                ageGroup = "4y0m-4y5m";
                            }
                            else {
                                ageGroup = "4y6m-4y11m";
                            }

                            break;
                        case 5:
                            ageGroup = "5y0m-5y11m";
                            break;
                    }
                }
                else if (form == "Parent" | form == "Teacher") {
                    switch (ageInYears) {
                        case 5:
                            ageGroup = "5y";
                            break;
                        case 6:
                            ageGroup = "6y";
                            break;
                        case 7:
                            ageGroup = "7y";
                            break;
                        case 8:
                            ageGroup = "8y";
                            break;
                        case 9:
                            ageGroup = "9y";
                            break;
                        case 10:
                            ageGroup = "10y";
                            break;
                        case 11:
                            ageGroup = "11y";
                            break;
                        case 12:
                            ageGroup = "12y";
                            break;
                        case 13:
                        case 14:
                            ageGroup = "13y-14y";
                            break;
                        case 15:
                        case 16:
                            ageGroup = "15y-16y";
                            break;
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                            ageGroup = "17y-21y";
                            break;
                    }
                }
                else if (form == "Adult-Self" | form == "Adult-Other") {
                    if ((ageInYears >= 16 & ageInYears <= 21)) {
                        ageGroup = "16y-21y";
                    }
                    else if ((ageInYears >= 22 & ageInYears <= 29)) {
                        ageGroup = "22y-29y";
                    }
                    else if ((ageInYears >= 30 & ageInYears <= 39)) {
                        ageGroup = "30y-39y";
                    }
                    else if ((ageInYears >= 40 & ageInYears <= 49)) {
                        ageGroup = "40y-49y";
                    }
                    else if ((ageInYears >= 50 & ageInYears <= 64)) {
                        ageGroup = "50y-64y";
                    }
                    else if ((ageInYears >= 65 & ageInYears <= 74)) {
                        ageGroup = "65y-74y";
                    }
                    else {
                        ageGroup = "75y-89y";
                    }
                }
            }
            catch (Exception e) {
                // Logs the exception and passes it on. The empty label is returned only if this
                // call returns.
                ExceptionHelper.LogAndThrowException(e);
            }

            return ageGroup;
        }
        /// <summary>
        /// Looks up the normed values for one composite score. The query matches on form, age group
        /// (usually from getNormsAgeGroup), composite domain name and the sum of scale scores, and
        /// copies four columns as strings into a new CompositeScoreModel. With no matching row, the
        /// model is returned as constructed.
        /// </summary>
        public CompositeScoreModel getCompositeScore(string form, string ageGroup, string composite, int? sumScore)
        {
            CompositeScoreModel returnVal = new CompositeScoreModel();
            try {
                string _displayQuery = "SELECT * FROM DRAVITEC_NORMS ";
                // All four filters are bound as parameters, so callers' strings never become part
                // of the SQL text.
                string _displayQuery01 = " WHERE Form = @Form AND AgeGroup = @AgeGroup AND GACDomainName = @GACDomainName AND SumOfScaleScore = @SumOfScaleScore ";
                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand command = new SqlCommand(_displayQuery + _displayQuery01, conn)) {
                        command.CommandType = CommandType.Text;
                        // Null arguments are sent as empty strings so that every parameter carries
                        // a value. An empty string matches only rows whose column holds an empty
                        // value.
                        command.Parameters.AddWithValue("@Form", form ?? "");
                        command.Parameters.AddWithValue("@AgeGroup", ageGroup ?? "");
                        command.Parameters.AddWithValue("@GACDomainName", composite ?? "");
                        // The sum is sent as text. For a null int?, ToString yields an empty
                        // string, so a missing score is sent as "" rather than as a number.
                        command.Parameters.AddWithValue("@SumOfScaleScore", sumScore.ToString());
                        conn.Open();
                        SqlDataReader dr = command.ExecuteReader();
                        // Every matching row is read. Each non-null column overwrites the field,
                        // so with duplicate rows the last row read wins, column by column.
                        while (dr.Read()) {
                            if (dr["StandardScore"] != DBNull.Value) {
                                // Values are copied with Convert.ToString, so the model holds
                                // whatever text form the database column type gives.
                                returnVal.StandardScore = Convert.ToString(dr["StandardScore"]);
                            }
                            if (dr["Percentile"] != DBNull.Value) {
                                returnVal.PercentileRank = Convert.ToString(dr["Percentile"]);
                            }
                            if (dr["CI90Description"] != DBNull.Value) {
                                returnVal.ConfidenceInterval90 = Convert.ToString(dr["CI90Description"]);
                            }
                            if (dr["CI95Description"] != DBNull.Value) {
                                returnVal.ConfidenceInterval95 = Convert.ToString(dr["CI95Description"]);
                            }
                        }
                    }
                }
            }
            catch (Exception e) {
                ExceptionHelper.LogAndThrowException(e);
            }

            return returnVal;
        }
        /// <summary>
        /// Looks up the significance and base-rate thresholds for one scale, keyed by form, age
        /// group, scale and comparison type. The same string-copy pattern as getCompositeScore
        /// applies, and a missing row leaves the new object unchanged.
        /// </summary>
        public StrengthAndWeakness getStrengthAndWeakness(string form, string ageGroup, string scale, string comparisonUsed)
        {
            StrengthAndWeakness returnVal = new StrengthAndWeakness();
            try {
                var _displayQuery = "SELECT * FROM DRAVITEC_StrengthAndWeakness ";
                var _displayQuery01 = " WHERE Form = @Form AND AgeGroup = @AgeGroup AND ComparisonUsed = @ComparisonUsed AND Scale = @Scale ";
                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand command = new SqlCommand(_displayQuery + _displayQuery01, conn)) {
                        command.CommandType = CommandType.Text;
                        command.Parameters.AddWithValue("@Form", form ?? "");
                        command.Parameters.AddWithValue("@AgeGroup", ageGroup ?? "");
                        command.Parameters.AddWithValue("@ComparisonUsed", comparisonUsed ?? "");
                        command.Parameters.AddWithValue("@Scale", scale ?? "");
                        conn.Open();
                        SqlDataReader dr = command.ExecuteReader();
                        while (dr.Read()) {
                            if (dr["Significance"] != DBNull.Value) {
                                // The Significance column feeds the CriticalValue property. The
                                // column and property names differ, so a rename must change both
                                // sides of this pair.
                                returnVal.CriticalValue = Convert.ToString(dr["Significance"]);
                            }
                            if (dr["BaseRate5Percent"] != DBNull.Value) {
                                returnVal.BaseRate5 = Convert.ToString(dr["BaseRate5Percent"]);
                            }
                            if (dr["BaseRate15Percent"] != DBNull.Value) {
                                returnVal.BaseRate15 = Convert.ToString(dr["BaseRate15Percent"]);
                            }
                        }
                    }
                }
            }
            catch (Exception e) {
                ExceptionHelper.LogAndThrowException(e);
            }

            return returnVal;
        }
        /// <summary>
        /// Finds the three pairwise domain-comparison critical values for one age. The age group is
        /// derived here with rules that differ from getNormsAgeGroup: both early-childhood forms
        /// share the infant bands, months above 11 leave the label empty, and any adult year up to
        /// 21 maps to "16y-21y". This derivation sits outside the try, but it consists of plain
        /// comparisons only.
        /// </summary>
        public DomainComparisonCriticalValue getDomainComparisonCriticalValue(string form, int year, int month)
        {
            DomainComparisonCriticalValue returnVal = new DomainComparisonCriticalValue();
            string ageGroup = "";
            // Unlike getNormsAgeGroup, "Teacher/Daycare Provider" at year 0 or 1 gets the infant
            // bands here too. For example, year 1, month 5 gives "1y4m-1y7m".
            if (form == "Parent/Primary Caregiver" | form == "Teacher/Daycare Provider") {
                if (year == 0) {
                    // Cumulative upper bounds: months 0–3, 4–7 and 8–11 pick the three bands.
                    // Month 12 leaves the label empty, and a negative month lands in the first
                    // band.
                    if (month <= 3) {
                        ageGroup = "0y0m-0y3m";
                    }
                    else if (month <= 7) {
                        ageGroup = "0y4m-0y7m";
                    }
                    else if (month <= 11) {
                        ageGroup = "0y8m-0y11m";
                    }
                }
                else if (year == 1) {
                    if (month <= 3) {
                        ageGroup = "1y0m-1y3m";
                    }
                    else if (month <= 7) {
                        ageGroup = "1y4m-1y7m";
                    }
                    else if (month <= 11) {
                        ageGroup = "1y8m-1y11m";
                    }
                }
                else if (year == 2) {
                    // Years 2 to 4 split at month 5. Every month above 5, with no upper limit,
                    // goes to the second half.
                    if (month <= 5) {
                        ageGroup = "2y0m-2y5m";
                    }
                    else {
                        ageGroup = "2y6m-2y11m";
                    }
                }
                else if (year == 3) {
                    if (month <= 5) {
                        ageGroup = "3y0m-3y5m";
                    }
                    else {
                        ageGroup = "3y6m-3y11m";
                    }
                }
                else if (year == 4) {
                    if (month <= 5) {
                        ageGroup = "4y0m-4y5m";
                    }
                    else {
                        ageGroup = "4y6m-4y11m";
                    }
                }
                else if (year == 5) {
                    ageGroup = "5y0m-5y11m";
                }
            }
            else if (form == "Parent" | form == "Teacher") {
                // Same school-age grouping as getNormsAgeGroup, written as separate cases. Years
                // outside 5–21 leave the label empty.
                switch (year) {
                    case 5:
                        ageGroup = "5y";
                        break;
                    case 6:
                        ageGroup = "6y";
                        break;
                    case 7:
                        ageGroup = "7y";
                        break;
                    case 8:
                        ageGroup = "8y";
                        break;
                    case 9:
                        ageGroup = "9y";
                        break;
                    case 10:
                        ageGroup = "10y";
                        break;
                    case 11:
                        ageGroup = "11y";
                        break;
                    case 12:
                        ageGroup = "12y";
                        break;
                    case 13:
                        ageGroup = "13y-14y";
                        break;
                    case 14:
                        ageGroup = "13y-14y";
                        break;
                    case 15:
                        ageGroup = "15y-16y";
                        break;
                    case 16:
                        ageGroup = "15y-16y";
                        break;
                    case 17:
                        ageGroup = "17y-21y";
                        break;
                    case 18:
                        ageGroup = "17y-21y";
                        break;
                    case 19:
                        ageGroup = "17y-21y";
                        break;
                    case 20:
                        ageGroup = "17y-21y";
                        break;
                    case 21:
                        ageGroup = "17y-21y";
                        break;
                }
            }
            else if (form == "Adult-Other" | form == "Adult-Self") {
                // Only upper bounds are tested, so any year up to 21, even below 16, gives
                // "16y-21y". Everything past 74 gives "75y-89y".
                if (year <= 21) {
                    ageGroup = "16y-21y";
                }
                else if (year <= 29) {
                    ageGroup = "22y-29y";
                }
                else if (year <= 39) {
                    ageGroup = "30y-39y";
                }
                else if (year <= 49) {
                    ageGroup = "40y-49y";
                }
                else if (year <= 64) {
                    ageGroup = "50y-64y";
                }
                else if (year <= 74) {
                    ageGroup = "65y-74y";
                }
                else {
                    ageGroup = "75y-89y";
                }
            }

            try {
                var _displayQuery = "SELECT * FROM DRAVITEC_DomainComparison ";
                // The lookup type is a literal in the SQL text, so this query reads only rows
                // marked 'Critical Value'. Form and age group are the only bound parameters.
                var _displayQuery01 = " WHERE LookupType = 'Critical Value' AND Form = @Form AND AgeGroup = @AgeGroup ";
                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand command = new SqlCommand(_displayQuery + _displayQuery01, conn)) {
                        command.CommandType = CommandType.Text;
                        command.Parameters.AddWithValue("@Form", form ?? "");
                        // The derived label is never null, so no null fallback is needed. It may
                        // be empty, which matches only rows with an empty AgeGroup.
                        command.Parameters.AddWithValue("@AgeGroup", ageGroup);
                        conn.Open();
                        SqlDataReader dr = command.ExecuteReader();
                        // Each non-null column is converted to double and overwrites the field, so
                        // the last matching row wins. Columns left null keep whatever value the
                        // new object holds.
                        while (dr.Read()) {
                            if (dr["CONSOCriticalValue"] != DBNull.Value) {
                                returnVal.CO_SOCriticalValue = Convert.ToDouble(dr["CONSOCriticalValue"]);
                            }
                            if (dr["CONPRCriticalValue"] != DBNull.Value) {
                                returnVal.CO_PRCriticalValue = Convert.ToDouble(dr["CONPRCriticalValue"]);
                            }
                            if (dr["SOPRCriticalValue"] != DBNull.Value) {
                                returnVal.SO_PRCriticalValue = Convert.ToDouble(dr["SOPRCriticalValue"]);
                            }
                        }
                    }
                }
            }
            catch (Exception e) {
                ExceptionHelper.LogAndThrowException(e);
            }

            return returnVal;
        }
        /// <summary>
        /// Reads the domain-comparison base rates for a form. The rows are keyed only by form and
        /// the literal 'Base Rate' lookup type, with no age group. Twelve columns are copied: for
        /// each domain pair and each direction, one value at the 15 and one at the 5 level.
        /// </summary>
        public DomainComparisonBaseRate getDomainComparisonBaseRate(string form)
        {
            DomainComparisonBaseRate returnVal = new DomainComparisonBaseRate();
            try {
                var _displayQuery = "SELECT * FROM DRAVITEC_DomainComparison ";
                var _displayQuery01 = " WHERE LookupType = 'Base Rate' AND Form = @Form ";
                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand command = new SqlCommand(_displayQuery + _displayQuery01, conn)) {
                        command.CommandType = CommandType.Text;
                        command.Parameters.AddWithValue("@Form", form ?? "");
                        conn.Open();
                        SqlDataReader dr = command.ExecuteReader();
                        // If several rows match the form, each non-null column is overwritten by
                        // the last row read.
                        while (dr.Read()) {
                            if (dr["CONgtSOBaseRate15"] != DBNull.Value) {
                                returnVal.CONgtSOBaseRate15 = Convert.ToDouble(dr["CONgtSOBaseRate15"]);
                            }
                            if (dr["CONgtSOBaseRate5"] != DBNull.Value) {
                                returnVal.CONgtSOBaseRate5 = Convert.ToDouble(dr["CONgtSOBaseRate5"]);
                            }

                            if (dr["CONltSOBaseRate15"] != DBNull.Value) {
                                returnVal.CONltSOBaseRate15 = Convert.ToDouble(dr["CONltSOBaseRate15"]);
                            }
                            if (dr["CONltSOBaseRate5"] != DBNull.Value) {
                                returnVal.CONltSOBaseRate5 = Convert.ToDouble(dr["CONltSOBaseRate5"]);
                            }
                            if (dr["CONgtPRBaseRate15"] != DBNull.Value) {
                                returnVal.CONgtPRBaseRate15 = Convert.ToDouble(dr["CONgtPRBaseRate15"]);
                            }
                            if (dr["CONgtPRBaseRate5"] != DBNull.Value) {
                                returnVal.CONgtPRBaseRate5 = Convert.ToDouble(dr["CONgtPRBaseRate5"]);
                            }
                            if (dr["CONltPRBaseRate15"] != DBNull.Value) {
                                returnVal.CONltPRBaseRate15 = Convert.ToDouble(dr["CONltPRBaseRate15"]);
                            }
                            if (dr["CONltPRBaseRate5"] != DBNull.Value) {
                                returnVal.CONltPRBaseRate5 = Convert.ToDouble(dr["CONltPRBaseRate5"]);
                            }
                            if (dr["SOgtPRBaseRate15"] != DBNull.Value) {
                                returnVal.SOgtPRBaseRate15 = Convert.ToDouble(dr["SOgtPRBaseRate15"]);
                            }
                            if (dr["SOgtPRBaseRate5"] != DBNull.Value) {
                                returnVal.SOgtPRBaseRate5 = Convert.ToDouble(dr["SOgtPRBaseRate5"]);
                            }
                            if (dr["SOltPRBaseRate15"] != DBNull.Value) {
                                returnVal.SOltPRBaseRate15 = Convert.ToDouble(dr["SOltPRBaseRate15"]);
                            }
                            if (dr["SOltPRBaseRate5"] != DBNull.Value) {
                                returnVal.SOltPRBaseRate5 = Convert.ToDouble(dr["SOltPRBaseRate5"]);
                            }
                        }
                    }
                }
            }
            catch (Exception e) {
                ExceptionHelper.LogAndThrowException(e);
            }

            return returnVal;
        }
        /// <summary>
        /// Returns the scatter critical value for a highest/lowest domain pair on a form. Full
        /// domain names are first turned into the short codes stored in HighestScale and
        /// LowestScale. For example, ("Social", "Self-Care") is looked up as "Soc" and "SC". The
        /// method returns 0 when no row matches or CriticalValue is null.
        /// </summary>
        public double getScatterCriticalValue(string form, string highest, string lowest)
        {
            double returnVal = 0;
            try {
                // Some names share one code: both academics names map to "FA", Home and School
                // Living to "HLSL", and Motor and Work to "WkMo". A name with no case, such as an
                // already-short code, passes through unchanged.
                switch (highest) {
                    case "Communication":
                        highest = "Com";
                        break;
                    case "Community Use":
                        highest = "CU";
                        break;
                    case "Functional Pre-Academics":
                        highest = "FA";
                        break;
                    case "Functional Academics":
                        highest = "FA";
                        break;
                    case "Home Living":
                    case "School Living":
                        highest = "HLSL";
                        break;
                    case "Leisure":
                        highest = "LS";
                        break;
                    case "Health and Safety":
                        highest = "HS";
                        break;
                    case "Self-Care":
                        highest = "SC";
                        break;
                    case "Self-Direction":
                        highest = "SD";
                        break;
                    case "Social":
                        highest = "Soc";
                        break;
                    case "Motor":
                    case "Work":
                        highest = "WkMo";
                        break;
                }

                // Same table as for the highest domain. The two switches must be kept in step, or
                // a pair will look up mismatched codes.
                switch (lowest) {
                    case "Communication":
                        lowest = "Com";
                        break;
                    case "Community Use":
                        lowest = "CU";
                        break;
                    case "Functional Pre-Academics":
                        lowest = "FA";
                        break;
                    case "Functional Academics":
                        lowest = "FA";
                        break;
                    case "Home Living":
                    case "School Living":
                        lowest = "HLSL";
                        break;
                    case "Leisure":
                        lowest = "LS";
                        break;
                    case "Health and Safety":
                        lowest = "HS";
                        break;
                    case "Self-Care":
                        lowest = "SC";
                        break;
                    case "Self-Direction":
                        lowest = "SD";
                        break;
                    case "Social":
                        lowest = "Soc";
                        break;
                    case "Motor":
                    case "Work":
                        lowest = "WkMo";
                        break;
                }

                var _displayQuery = "SELECT * FROM DRAVITEC_Scatter ";
                var _displayQuery01 = " WHERE FORM = @Form AND HighestScale = @HighestScale AND LowestScale = @LowestScale ";
                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand command = new SqlCommand(_displayQuery + _displayQuery01, conn)) {
                        command.CommandType = CommandType.Text;
                        command.Parameters.AddWithValue("@Form", form ?? "");
                        // A null name matches no switch case and stays null, so it is sent as an
                        // empty string.
                        command.Parameters.AddWithValue("@HighestScale", highest ?? "");
                        command.Parameters.AddWithValue("@LowestScale", lowest ?? "");
                        conn.Open();
                        SqlDataReader dr = command.ExecuteReader();
                        // With more than one matching row, the last non-null CriticalValue read is
                        // returned.
                        while (dr.Read()) {
                            if (dr["CriticalValue"] != DBNull.Value) {
                                returnVal = Convert.ToDouble(dr["CriticalValue"]);
                            }
                        }
                    }
                }
            }
            catch (Exception e) {
                ExceptionHelper.LogAndThrowException(e);
            }

            return returnVal;
        }
        /// <summary>
        /// Reads the scatter base rates for a form. For "Parent/Primary Caregiver" only, an
        /// age-group filter is added: year below 1 selects '0y0m-0y11m', and any other year selects
        /// '1y0m-5y11m'. Other forms are filtered by form alone.
        /// </summary>
        public ScatterBaseRateModel getScatterBaseRate(string form, int year)
        {
            ScatterBaseRateModel returnVal = new ScatterBaseRateModel();
            try {
                var _displayQuery = "SELECT * FROM DRAVITEC_Scatter ";
                var _displayQuery01 = " WHERE FORM = @Form ";
                // The age-group text is a fixed literal appended to the SQL, not caller input, so
                // only the form needs a parameter.
                if (form == "Parent/Primary Caregiver" && year < 1) {
                    _displayQuery01 += " AND AgeGroup = '0y0m-0y11m' ";
                }
                else if (form == "Parent/Primary Caregiver" && year >= 1) {
                    _displayQuery01 += " AND AgeGroup = '1y0m-5y11m' ";
                }

                using (SqlConnection conn = new SqlConnection(SqlHelper.GetConnectionString())) {
                    using (SqlCommand command = new SqlCommand(_displayQuery + _displayQuery01, conn)) {
                        command.CommandType = CommandType.Text;
                        command.Parameters.AddWithValue("@Form", form ?? "");
                        conn.Open();
                        SqlDataReader dr = command.ExecuteReader();
                        // Without an age filter, every row for the form is read, and each non-null
                        // column ends up holding the value from the last row that has one.
                        while (dr.Read()) {
                            if (dr["GACBaseRate15"] != DBNull.Value) {
                                returnVal.GACBaseRate15 = Convert.ToDouble(dr["GACBaseRate15"]);
                            }
                            if (dr["GACBaseRate5"] != DBNull.Value) {
                                returnVal.GACBaseRate5 = Convert.ToDouble(dr["GACBaseRate5"]);
                            }
                            if (dr["CONBaseRate15"] != DBNull.Value) {
                                returnVal.CONBaseRate15 = Convert.ToDouble(dr["CONBaseRate15"]);
                            }
                            if (dr["CONBaseRate5"] != DBNull.Value) {
                                returnVal.CONBaseRate5 = Convert.ToDouble(dr["CONBaseRate5"]);
                            }
                            if (dr["SOBaseRate15"] != DBNull.Value) {
                                returnVal.SOBaseRate15 = Convert.ToDouble(dr["SOBaseRate15"]);
                            }
                            if (dr["SOBaseRate5"] != DBNull.Value) {
                                returnVal.SOBaseRate5 = Convert.ToDouble(dr["SOBaseRate5"]);
                            }
                            if (dr["PRBaseRate15"] != DBNull.Value) {
                                returnVal.PRBaseRate15 = Convert.ToDouble(dr["PRBaseRate15"]);
                            }
                            if (dr["PRBaseRate5"] != DBNull.Value) {
                                returnVal.PRBaseRate5 = Convert.ToDouble(dr["PRBaseRate5"]);
                            }
                        }
                    }
                }
            }
            catch (Exception e) {
                ExceptionHelper.LogAndThrowException(e);
            }

            return returnVal;
        }

        /// <summary>
        /// Fills the examinee section template for a form code and reports the title used through
        /// the out parameter. Adult codes use "Adult"/"individual", T521 uses "Student", P521 uses
        /// "Child", and every other code uses "Child". Each of the four mode placeholders gets
        /// "table" when its block applies to the form and "none" otherwise.
        /// </summary>
        private string GetExamineeHtml(string formType, out string title)
        {
            // The out parameter is assigned before anything can throw, which C# requires on every
            // path, including the one through the catch.
            title = null;
            try
            {
                var reportHeaderFile = templateFolder + "ExamineeSection.html";
                var reportHeader = File.ReadAllText(reportHeaderFile);

                var examinee = string.Empty;
                var school = "School";

                var adultreportmode = "none";
                var nonadultreportmode = "none";
                var T521P521reportmode = "none";
                var childreportmode = "none";

                switch (formType)
                {
                    case "AdultO":
                    case "AdultS":
                        title = "Adult";
                        examinee = "individual";
                        adultreportmode = "table";
                        break;

                    case "T521":
                    case "P521":
                        // T521 and P521 share the mode settings and differ only in the title. The
                        // examinee word is the same title, lowercased later.
                        title = (formType == "T521") ? "Student" : "Child";
                        examinee = title;
                        nonadultreportmode = "table";
                        T521P521reportmode = "table";
                        break;

                    // Every code not listed above lands here, including PPC05, TDP25 and unknown
                    // codes. Only TDP25 changes the school label, to "School/Daycare".
                    default:
                        title = "Child";
                        school = (formType == "TDP25") ? (school + "/Daycare") : school;
                        examinee = title;
                        nonadultreportmode = "table";
                        childreportmode = "table";
                        break;
                }

                reportHeader = reportHeader.Replace("{examineeTitleCase}", title);
                // The title-case placeholder keeps the title as is, while {examinee} gets it
                // lowercased. Adult forms use "individual" instead of the title.
                reportHeader = reportHeader.Replace("{examinee}", examinee.ToLower());
                reportHeader = reportHeader.Replace("{school-label}", school);

                reportHeader = reportHeader.Replace("{adultreportmode}", adultreportmode);
                reportHeader = reportHeader.Replace("{non-adultreportmode}", nonadultreportmode);
                reportHeader = reportHeader.Replace("{T521-P521reportmode}", T521P521reportmode);
                reportHeader = reportHeader.Replace("{childreportmode}", childreportmode);

                return reportHeader;
            }
            catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }

            // Reached only if the exception helper returns. The out title then holds whatever was
            // assigned before the failure.
            return "";
        }

        /// <summary>
        /// Returns the assessment-information template text as read, with no substitutions.
        /// </summary>
        private string GetAssessmentInfoHtml()
        {
            try
            {
                var reportHeaderFile = templateFolder + "AssessmentInfoSection.html";
                var reportHeader = File.ReadAllText(reportHeaderFile);

                return reportHeader;
            }
            catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }

            return "";
        }

        /// <summary>
        /// Produces and opens the PDF report for one administration. The order matters: the HTML is
        /// written to outputFolder, the converter reads it there and writes the PDF beside it, and
        /// only then is the HTML moved to tempFolder and the PDF to viewFolder. Moving earlier
        /// would leave the converter without its input.
        /// </summary>
        public void GenerateScoreReport(int administrationFormID)
        {
            try
            {
                var model = GetReportData(administrationFormID);
                // The model's FormID is used both for the output file name and as the template
                // form code.
                var outputHtmlFile = GenerateScoreReportHtml(model, model.FormID);

                var outputPdfFile = "";
                // The converter supplies the PDF file name through the out parameter. The folder
                // paths are joined by plain concatenation, so each folder value must end with a
                // path separator.
                DosCommandHelper.ConvertHtmlToPdf(outputHtmlFile, outputFolder, out outputPdfFile);

                FileHelper.MoveFile(outputFolder + outputHtmlFile, tempFolder, outputHtmlFile);
                FileHelper.MoveFile(outputFolder + outputPdfFile, viewFolder, outputPdfFile);
                // Hands the PDF path to Process.Start so that the operating system opens it once
                // the file is in viewFolder.
                Process.Start(viewFolder + outputPdfFile);
            }
            catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }
        }

        /// <summary>
        /// Assembles the full HTML score report and returns its file name, not its path. The Top
        /// template gets the examinee section and the whole Bottom template spliced in, and the
        /// combined text is then passed through replaceScoreReportTop and replaceScoreReportBottom.
        /// The result is written to outputFolder as score_report_{FormID}.html. Because the name
        /// depends only on FormID, a later report for the same form code replaces the earlier file.
        /// </summary>
        private string GenerateScoreReportHtml(ReportModel model, string formType)
        {
            var outputReportFile = "";
            try
            {
                outputReportFile = $"score_report_{model.FormID}.html";

                // The "{section}" text is a literal marker in a plain (not interpolated) string,
                // swapped for Top and Bottom below. For example, formType "P521" reads
                // ScoringReportP521Top.html and ScoringReportP521Bottom.html.
                var reportHeaderFile = templateFolder + "ScoringReport" + formType + "{section}.html";
                var reportHeaderTopFile = reportHeaderFile.Replace("{section}", "Top");
                var reportHeaderBottomFile = reportHeaderFile.Replace("{section}", "Bottom");

                var dob = Convert.ToDateTime(model.DateOfBirth);

                int examineeYear = 0;
                int examineeMonth = 0;
                int examineeDay = 0;
                // The age in years, months and days at the assessment date is computed once and
                // shared by the form mapping and both replace helpers.
                AgeCalculationHelper.CalculateClientAge(model.AssessmentDate, dob, out examineeYear, out examineeMonth, out examineeDay, false);

                var modelFormType = "";
                var modelAge = "";
                // Turns the form code into the display form name and the age-range label. For
                // example, P521 at 17 years 3 months gives "Parent" and "17-21 yrs". The adult
                // codes and TDP25 are fixed whatever the age, while PPC05 beyond year 5, and P521
                // or T521 outside 5–21, leave both values empty.
                switch (model.FormID)
                {
                    case "AdultO":
                        modelFormType = "Adult-Other";
                        modelAge = "16-89 yrs";
                        break;

                    case "AdultS":
                        modelFormType = "Adult-Self";
                        modelAge = "16-89 yrs";
                        break;

                    case "PPC05":
                        // Year 0 always reads "0-11 mo". Years 1 to 5 read "1-5 yrs" as long as
                        // the month component is at most 11.
                        if (examineeYear == 0)
                        {
                            modelFormType = "Parent/Primary Caregiver";
                            modelAge = "0-11 mo";
                        }
                        else if (examineeYear >= 1 && examineeYear <= 5 && examineeMonth <= 11)
                        {
                            modelFormType = "Parent/Primary Caregiver";
                            modelAge = "1-5 yrs";
                        }

                        break;

                    case "P521":
                        if (examineeYear >= 5 && examineeYear <= 16 && examineeMonth <= 11)
                        {
                            modelFormType = "Parent";
                            modelAge = "5-16 yrs";
                        }
                        else if (examineeYear >= 17 && examineeYear <= 21 && examineeMonth <= 11)
                        {
                            modelFormType = "Parent";
                            modelAge = "17-21 yrs";
                        }

                        break;
                    case "TDP25":
                        modelFormType = "Teacher/Daycare Provider";
                        modelAge = "2-5 yrs";
                        break;
                    case "T521":
                        if (examineeYear >= 5 && examineeYear <= 16 && examineeMonth <= 11)
                        {
                            modelFormType = "Teacher";
                            modelAge = "5-16 yrs";
                        }
                        else if (examineeYear >= 17 && examineeYear <= 21 && examineeMonth <= 11)
                        {
                            modelFormType = "Teacher";
                            modelAge = "17-21 yrs";
                        }

                        break;
                }

                // The examinee section and the Bottom template are inserted before the replace
                // helpers run. That lets placeholders inside both inserted parts be filled in the
                // same passes as those in the Top template.
                var reportTop = File.ReadAllText(reportHeaderTopFile);

                var examinee = "";
                reportTop = reportTop.Replace("{examinee-section}", GetExamineeHtml(formType, out examinee));
                reportTop = reportTop.Replace("{reportbottom}", File.ReadAllText(reportHeaderBottomFile));

                reportTop = replaceScoreReportTop(reportTop, model, modelFormType, modelAge, dob, examineeYear, examineeMonth, examineeDay, formType);
                reportTop = replaceScoreReportBottom(reportTop, model, formType, modelFormType, modelAge, dob, examineeYear, examineeMonth, examineeDay);

                var outputReportFilePath = outputFolder + outputReportFile;
                // Any earlier report with the same FormID is deleted before the new file is
                // created in its place.
                if (File.Exists(outputReportFilePath))
                {
                    File.Delete(outputReportFilePath);
                }

                using (var fs = new FileStream(outputReportFilePath, FileMode.Create))
                using (var writer = new StreamWriter(fs, Encoding.UTF8))
                {
                    writer.WriteLine(reportTop);
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }

            // The name is set before any work can fail, so if the exception helper returns, this
            // returns a name even though the file may not have been written.
            return outputReportFile;
        }
    }
}
