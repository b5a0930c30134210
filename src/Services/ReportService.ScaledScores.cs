/*
 * Decides whether a report should compare a rating at the overall level or by domain, and supplies
 * the lookups behind that choice. DefaultComparison reads one AdministrationForm row and maps its
 * FormID to a form name. For each adaptive skill area it turns the raw score into a scaled score
 * through getScaledScores and sums them into conceptual, social and practical totals. It then
 * converts the totals to composite standard scores and tests each pair of composites against
 * critical values and base rates. getScaledScoreAgeGroup supplies the age-band key for the
 * scaled-score lookup, and getSWAgeGroup gives a coarser band per form.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Dravitec.Models;
using Dravitec.Helpers;

namespace Dravitec.Services
{
    public partial class ReportService
    {
        #region GetDefaultComparison
        /// <summary>
        /// Returns GAC when every composite pair is either not significantly different or only
        /// reaches the critical-value level, and Domain when any pair also reaches a base-rate
        /// threshold or when any required area is missing or has too many skipped items. It returns
        /// ComparisonGroup.none when no usable age is given. The administrationFormID selects the
        /// row to read. ageYear and ageMonth drive both the scaled-score age band and the norms age
        /// band. Any exception is passed to ExceptionHelper.LogAndThrowException.
        /// </summary>
        internal ConstantsHelper.ComparisonGroup DefaultComparison(int administrationFormID, int ageYear, int ageMonth)
        {
            // Stays none unless the age check below passes, so a caller with no age gets none
            // rather than GAC or Domain.
            ConstantsHelper.ComparisonGroup dc = ConstantsHelper.ComparisonGroup.none;

            try
            {
                String conceptualGroup = String.Empty;
                // An age counts only when some time has elapsed: 0y3m gives true, 2y0m gives true,
                // 0y0m gives false, and a negative year gives false. When it is false the database
                // is never read and the method returns none.
                bool isUseAgeData = (ageYear == 0 && ageMonth > 0) || ageYear > 0;
                // Starts true and is cleared as soon as one required area has a null score or
                // three or more skipped items. A cleared flag forces Domain later.
                bool isGAC = true;
                // workForm names the practical composite passed to getCompositeScore. It stays
                // "Practical" for every form except the adult forms, which switch it to a
                // with-work or without-work variant. skippedKey holds the form name that keys
                // every scaled-score, norms, critical-value and base-rate lookup. If FormID
                // matches none of the six cases, skippedKey stays empty.
                String workForm = "Practical", skippedKey = "", ageGroup = "";
                // Running sums of scaled scores per composite. Each area adds to exactly one of
                // them, as marked at each step below.
                int conceptualTotalScore = 0, socialTotalScore = 0, practicalTotalScore = 0;

                try
                {
                    if (isUseAgeData)
                    {
                        // The form ID is an int, so it is appended directly into the WHERE clause.
                        // The query is expected to match one row.
                        String query = "SELECT * FROM AdministrationForm ";
                        String subQuery = " WHERE AdministrationFormID = " + administrationFormID;
                        using (SqlConnection sqlConnection = new SqlConnection(SqlHelper.GetConnectionString()))
                        {
                            using (SqlCommand sqlCommand = new SqlCommand(query + subQuery, sqlConnection))
                            {
                                sqlCommand.CommandType = CommandType.Text;
                                sqlConnection.Open();
                                // Every break in the area checks below leaves this while loop, not
                                // just the current check. Reading stops at the first failing area,
                                // and the totals keep whatever was added before it.
                                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                                while (sqlDataReader.Read())
                                {
                                    // A null FormID leaves conceptualGroup as it was, which is
                                    // empty on the first row.
                                    if (sqlDataReader["FormID"] != DBNull.Value) {
                                        conceptualGroup = sqlDataReader["FormID"].ToString();
                                    }

                                    // Translates the stored form code into the form-name key used
                                    // by all the lookups. An unmatched code leaves skippedKey
                                    // unchanged.
                                    switch (conceptualGroup)
                                    {
                                        case "PPC05":
                                            skippedKey = "Parent/Primary Caregiver";
                                            break;
                                        case "TDP25":
                                            skippedKey = "Teacher/Daycare Provider";
                                            break;
                                        case "P521":
                                            skippedKey = "Parent";
                                            break;
                                        case "T521":
                                            skippedKey = "Teacher";
                                            break;
                                        case "AdultS":
                                            skippedKey = "Adult-Self";
                                            break;
                                        case "AdultO":
                                            skippedKey = "Adult-Other";
                                            break;
                                    }
                                    
                                    // This is the fine age band used only for scaled scores. After
                                    // the loop it is replaced by the norms age band for the
                                    // composite lookups.
                                    ageGroup = getScaledScoreAgeGroup(skippedKey, ageYear, ageMonth);

                                    // Infants under one year rated on PPC05 skip Functional
                                    // Academics, Community Use and Home Living entirely. Their
                                    // composites are then built from fewer areas; for example,
                                    // conceptual is Communication plus Self-Direction only.
                                    if (!(conceptualGroup == "PPC05" && ageYear < 1))
                                    {
                                        if (sqlDataReader["FunctionalAcademicsScore"] != DBNull.Value)
                                        {
                                            // The same rule repeats for every area. A null score,
                                            // or a skipped-item count of 3 or more, clears isGAC
                                            // and stops reading. Otherwise the scaled score is
                                            // added. A null skipped count is treated as fewer than
                                            // three.
                                            if (sqlDataReader["FunctionalAcademicsSkippedItems"] != DBNull.Value && Convert.ToInt32(sqlDataReader["FunctionalAcademicsSkippedItems"]) >= 3) {
                                                isGAC = false;
                                                break;
                                            } else {
                                                // Functional Academics feeds the conceptual total.
                                                // If getScaledScores finds no matching row it
                                                // returns null, and this (int) cast then throws
                                                // InvalidOperationException, which reaches the catch
                                                // below.
                                                conceptualTotalScore += (int)getScaledScores(skippedKey, ageGroup, "FA", Convert.ToInt32(sqlDataReader["FunctionalAcademicsScore"]), -1);
                                            }
                                        }
                                        else
                                        {
                                            isGAC = false;
                                            break;
                                        }

                                        // TDP25 has no Community Use area, so for that form
                                        // practical is built without it.
                                        if (conceptualGroup != "TDP25")
                                        {
                                            if (sqlDataReader["CommunityUseScore"] != DBNull.Value)
                                            {
                                                if (sqlDataReader["CommunityUseSkippedItems"] != DBNull.Value && Convert.ToInt32(sqlDataReader["CommunityUseSkippedItems"]) >= 3) {
                                                    isGAC = false;
                                                    break;
                                                } else {
                                                    // Community Use feeds the practical total.
                                                    practicalTotalScore += (int)getScaledScores(skippedKey, ageGroup, "CU", Convert.ToInt32(sqlDataReader["CommunityUseScore"]), -1);
                                                }
                                            }
                                            else
                                            {
                                                isGAC = false;
                                                break;
                                            }
                                        }

                                        if (sqlDataReader["HomeLivingScore"] != DBNull.Value)
                                        {
                                            if (sqlDataReader["HomeLivingSkippedItems"] != DBNull.Value && Convert.ToInt32(sqlDataReader["HomeLivingSkippedItems"]) >= 3) {
                                                isGAC = false;
                                                break;
                                            } else {
                                                // Home Living feeds the practical total.
                                                practicalTotalScore += (int)getScaledScores(skippedKey, ageGroup, "HLSL", Convert.ToInt32(sqlDataReader["HomeLivingScore"]), -1);
                                            }
                                        }
                                        else
                                        {
                                            isGAC = false;
                                            break;
                                        }
                                    }



                                    // The remaining areas are checked for every form, including
                                    // infants on PPC05.
                                    if (sqlDataReader["CommunicationScore"] != DBNull.Value)
                                    {
                                        if (sqlDataReader["CommunicationSkippedItems"] != DBNull.Value && Convert.ToInt32(sqlDataReader["CommunicationSkippedItems"]) >= 3) {
                                            isGAC = false;
                                            break;
                                        } else {
                                            // Communication feeds the conceptual total.
                                            conceptualTotalScore += (int)getScaledScores(skippedKey, ageGroup, "Com", Convert.ToInt32(sqlDataReader["CommunicationScore"]), -1);
                                        }
                                    }
                                    else
                                    {
                                        isGAC = false;
                                        break;
                                    }

                                    if (sqlDataReader["SelfDirectionScore"] != DBNull.Value)
                                    {
                                        if (sqlDataReader["SelfDirectionSkippedItems"] != DBNull.Value && Convert.ToInt32(sqlDataReader["SelfDirectionSkippedItems"]) >= 3) {
                                            isGAC = false;
                                            break;
                                        } else {
                                            // Self-Direction feeds the conceptual total.
                                            conceptualTotalScore += (int)getScaledScores(skippedKey, ageGroup, "SD", Convert.ToInt32(sqlDataReader["SelfDirectionScore"]), -1);
                                        }
                                    }
                                    else
                                    {
                                        isGAC = false;
                                        break;
                                    }

                                    // Leisure and Social together make up the social total.
                                    if (sqlDataReader["LeisureScore"] != DBNull.Value)
                                    {
                                        if (sqlDataReader["LeisureSkippedItems"] != DBNull.Value && Convert.ToInt32(sqlDataReader["LeisureSkippedItems"]) >= 3) {
                                            isGAC = false;
                                            break;
                                        } else {
                                            socialTotalScore += (int)getScaledScores(skippedKey, ageGroup, "LS", Convert.ToInt32(sqlDataReader["LeisureScore"]), -1);
                                        }
                                    }
                                    else
                                    {
                                        isGAC = false;
                                        break;
                                    }

                                    if (sqlDataReader["SocialScore"] != DBNull.Value)
                                    {
                                        if (sqlDataReader["SocialSkippedItems"] != DBNull.Value && Convert.ToInt32(sqlDataReader["SocialSkippedItems"]) >= 3) {
                                            isGAC = false;
                                            break;
                                        } else {
                                            socialTotalScore += (int)getScaledScores(skippedKey, ageGroup, "Soc", Convert.ToInt32(sqlDataReader["SocialScore"]), -1);
                                        }
                                    }
                                    else
                                    {
                                        isGAC = false;
                                        break;
                                    }

                                    // Health and Safety and Self-Care feed the practical total for
                                    // every form.
                                    if (sqlDataReader["HealthAndSafetyScore"] != DBNull.Value)
                                    {
                                        if (sqlDataReader["HealthAndSafetySkippedItems"] != DBNull.Value && Convert.ToInt32(sqlDataReader["HealthAndSafetySkippedItems"]) >= 3) {
                                            isGAC = false;
                                            break;
                                        } else {
                                            practicalTotalScore += (int)getScaledScores(skippedKey, ageGroup, "HS", Convert.ToInt32(sqlDataReader["HealthAndSafetyScore"]), -1);
                                        }
                                    }
                                    else
                                    {
                                        isGAC = false;
                                        break;
                                    }

                                    if (sqlDataReader["SelfCareScore"] != DBNull.Value)
                                    {
                                        if (sqlDataReader["SelfCareSkippedItems"] != DBNull.Value && Convert.ToInt32(sqlDataReader["SelfCareSkippedItems"]) >= 3) {
                                            isGAC = false;
                                            break;
                                        } else {
                                            practicalTotalScore += (int)getScaledScores(skippedKey, ageGroup, "SC", Convert.ToInt32(sqlDataReader["SelfCareScore"]), -1);
                                        }
                                    }
                                    else
                                    {
                                        isGAC = false;
                                        break;
                                    }

                                    // For PPC05 and TDP25, Motor only has to be present with fewer
                                    // than three skipped items. Its scaled score is never added to
                                    // any total.
                                    if (conceptualGroup == "PPC05" || conceptualGroup == "TDP25")
                                    {
                                        if (sqlDataReader["MotorScore"] != DBNull.Value)
                                        {
                                            if (sqlDataReader["MotorSkippedItems"] != DBNull.Value && Convert.ToInt32(sqlDataReader["MotorSkippedItems"]) >= 3) {
                                                isGAC = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            isGAC = false;
                                            break;
                                        }
                                    }
                                    else if (conceptualGroup == "AdultS" || conceptualGroup == "AdultO")
                                    {
                                        // For the adult forms, a missing or heavily skipped Motor
                                        // score does not clear isGAC. It only selects the
                                        // practical composite that leaves this area out. Each
                                        // break here still ends the read loop.
                                        if (sqlDataReader["MotorScore"] != DBNull.Value)
                                        {
                                            if (sqlDataReader["MotorSkippedItems"] != DBNull.Value && Convert.ToInt32(sqlDataReader["MotorSkippedItems"]) >= 3)
                                            {
                                                workForm = "Practical without Work";
                                                break;
                                            }
                                            else
                                            {
                                                // A usable adult Motor score is added to practical,
                                                // and the with-work composite is chosen so that the
                                                // norms match the larger total.
                                                practicalTotalScore += (int)getScaledScores(skippedKey, ageGroup, "WKMO", Convert.ToInt32(sqlDataReader["MotorScore"]), -1);
                                                workForm = "Practical with Work";
                                            }
                                        }
                                        else
                                        {
                                            workForm = "Practical without Work";
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the query, the conversions or the scaled-score casts arrive
                    // here, before any composite work is done.
                    ExceptionHelper.LogAndThrowException(ex);
                }

                // With no usable age, dc keeps its initial none.
                if (isUseAgeData) 
                {
                    if (isGAC)
                    {
                        // Each level is 0 when the pair difference is below the critical value, 1
                        // when it reaches the critical value, and 2 when it also reaches either
                        // base-rate threshold for the direction of the difference.
                        int conceptualDifferenceSignificance = 0;
                        int socialDifferenceSignificance = 0;
                        int practicalDifferenceSignificance = 0;

                        // Composite norms use a different age banding than the scaled-score
                        // tables, so the band is recomputed from the same age.
                        ageGroup = getNormsAgeGroup(skippedKey, ageYear, ageMonth);
                        int conceptualStandardScore = Convert.ToInt32(getCompositeScore(skippedKey, ageGroup, "Conceptual", conceptualTotalScore).StandardScore);
                        int socialStandardScore = Convert.ToInt32(getCompositeScore(skippedKey, ageGroup, "Social", socialTotalScore).StandardScore);
                        // workForm makes adult forms read the with-work or without-work practical
                        // norms. Every other form reads the plain practical norms.
                        int practicalStandardScore = Convert.ToInt32(getCompositeScore(skippedKey, ageGroup, workForm, practicalTotalScore).StandardScore);

                        // Differences are signed. Their sign decides which direction's base rates
                        // apply, and their absolute value is what gets compared.
                        int conceptualSocialScoreDifference = conceptualStandardScore - socialStandardScore;
                        int conceptualPracticalScoreDifference = conceptualStandardScore - practicalStandardScore;
                        int socialPracticalScoreDifference = socialStandardScore - practicalStandardScore;

                        // Critical values depend on form and age. Base rates depend on form only.
                        var domainComparisonCriticalValue = getDomainComparisonCriticalValue(skippedKey, ageYear, ageMonth);
                        var domainComparisonBaseRate = getDomainComparisonBaseRate(skippedKey);

                        // Subtracting and comparing with zero is the same as checking the absolute
                        // difference against the threshold. For example, with conceptual 85,
                        // social 97 and a critical value of 9, the absolute difference is 12, 12 −
                        // 9 = 3 ≥ 0, and the level becomes 1.
                        if (Math.Abs(conceptualSocialScoreDifference) - domainComparisonCriticalValue.CO_SOCriticalValue >= 0)
                        {
                            conceptualDifferenceSignificance = 1;
                            if (conceptualStandardScore < socialStandardScore)
                            {
                                // When conceptual is below social, the lower-than base rates
                                // apply. Reaching either the 5 or the 15 threshold lifts the level
                                // to 2. Continuing the example, a threshold of 12 or less gives 2.
                                if (Math.Abs(conceptualSocialScoreDifference) - domainComparisonBaseRate.CONltSOBaseRate5 >= 0 || Math.Abs(conceptualSocialScoreDifference) - domainComparisonBaseRate.CONltSOBaseRate15 >= 0)
                                {
                                    conceptualDifferenceSignificance = 2;
                                }
                            }
                            else
                            {
                                if (Math.Abs(conceptualSocialScoreDifference) - domainComparisonBaseRate.CONgtSOBaseRate5 >= 0 || Math.Abs(conceptualSocialScoreDifference) - domainComparisonBaseRate.CONgtSOBaseRate15 >= 0)
                                {
                                    conceptualDifferenceSignificance = 2;
                                }
                            }
                        }

                        // The conceptual-versus-practical result is stored in
                        // practicalDifferenceSignificance.
                        if (Math.Abs(conceptualPracticalScoreDifference) - domainComparisonCriticalValue.CO_PRCriticalValue >= 0)
                        {
                            practicalDifferenceSignificance = 1;
                            if (conceptualStandardScore < practicalStandardScore)
                            {
                                if (Math.Abs(conceptualPracticalScoreDifference) - domainComparisonBaseRate.CONltPRBaseRate5 >= 0 || Math.Abs(conceptualPracticalScoreDifference) - domainComparisonBaseRate.CONltPRBaseRate15 >= 0)
                                {
                                    practicalDifferenceSignificance = 2;
                                }
                            }
                            else
                            {
                                if (Math.Abs(conceptualPracticalScoreDifference) - domainComparisonBaseRate.CONgtPRBaseRate5 >= 0 || Math.Abs(conceptualPracticalScoreDifference) - domainComparisonBaseRate.CONgtPRBaseRate15 >= 0)
                                {
                                    practicalDifferenceSignificance = 2;
                                }
                            }
                        }

                        // The social-versus-practical result is stored in
                        // socialDifferenceSignificance.
                        if (Math.Abs(socialPracticalScoreDifference) - domainComparisonCriticalValue.SO_PRCriticalValue >= 0)
                        {
                            socialDifferenceSignificance = 1;
                            if (socialStandardScore < practicalStandardScore)
                            {
                                if (Math.Abs(socialPracticalScoreDifference) - domainComparisonBaseRate.SOltPRBaseRate5 >= 0 || Math.Abs(socialPracticalScoreDifference) - domainComparisonBaseRate.SOltPRBaseRate15 >= 0)
                                {
                                    socialDifferenceSignificance = 2;
                                }
                            }
                            else
                            {
                                if (Math.Abs(socialPracticalScoreDifference) - domainComparisonBaseRate.SOgtPRBaseRate5 >= 0 || Math.Abs(socialPracticalScoreDifference) - domainComparisonBaseRate.SOgtPRBaseRate15 >= 0)
                                {
                                    socialDifferenceSignificance = 2;
                                }
                            }
                        }

                        // Both GAC branches together mean that GAC results whenever no pair
                        // reached level 2. For example, levels 1, 0 and 1 give GAC, while levels
                        // 0, 2 and 0 give Domain.
                        if (conceptualDifferenceSignificance == 0 && practicalDifferenceSignificance == 0 && socialDifferenceSignificance == 0)
                        {
                            dc = ConstantsHelper.ComparisonGroup.GAC;
                        }
                        else if ((conceptualDifferenceSignificance == 0 || conceptualDifferenceSignificance == 1) && (practicalDifferenceSignificance == 0 || practicalDifferenceSignificance == 1) && (socialDifferenceSignificance == 0 || socialDifferenceSignificance == 1))
                        {
                            dc = ConstantsHelper.ComparisonGroup.GAC;
                        }
                        else
                        {
                            // At least one pair reached level 2.
                            dc = ConstantsHelper.ComparisonGroup.Domain;
                        }
                    }
                    else
                    {
                        // Some required area was missing or had three or more skipped items, so
                        // the overall composite is not used.
                        dc = ConstantsHelper.ComparisonGroup.Domain;
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch also covers failures in the composite, critical-value and base-rate
                // lookups.
                ExceptionHelper.LogAndThrowException(ex);
            }
            // Whether this line is reached after an exception depends on
            // ExceptionHelper.LogAndThrowException.
            return dc;
        }
        #endregion

        #region getScaledScores

        /// <summary>
        /// Looks up the scaled score for one raw score in DRAVITEC_ScaledScore, keyed by form name,
        /// age band and scale code. A null raw score or a skipped count of 3 or more returns 0
        /// without querying. No matching row returns null. A matching row with a null ScaledScore
        /// returns 0. A null skippedScore compares false against 3, so the lookup still runs.
        /// </summary>
        public int? getScaledScores(String form, String ageGroup, String scale, int? rawScore, int? skippedScore = -1)
        {               
                int? scaledScore = null;
            
            // Zero here means the area was not scored. Callers that sum these values add nothing
            // for it.
            if ((rawScore == null) || (skippedScore >= 3))
            {
                scaledScore = 0;
            }
            else
            {
                try
                {
                    String query = "SELECT * FROM DRAVITEC_ScaledScore ";
                    // All four keys are passed as parameters. An empty age band or form key simply
                    // matches no row, and null is returned.
                    String subQuery = " WHERE Form = @Form AND AgeGroup = @AgeGroup AND Scale = @Scale AND RawScore = @RawScore ";
                    using (SqlConnection sqlConnection = new SqlConnection(SqlHelper.GetConnectionString()))
                    {
                        using (SqlCommand sqlCommand = new SqlCommand(query + subQuery, sqlConnection))
                        {
                            sqlCommand.CommandType = CommandType.Text;
                            // A null key is sent as an empty string rather than DBNull.
                            sqlCommand.Parameters.AddWithValue("@Form", form ?? String.Empty);
                            sqlCommand.Parameters.AddWithValue("@AgeGroup", ageGroup ?? String.Empty);
                            sqlCommand.Parameters.AddWithValue("@Scale", scale ?? String.Empty);
                            // The raw score is sent as text, so the comparison relies on the
                            // database converting it to the RawScore column type.
                            sqlCommand.Parameters.AddWithValue("@RawScore", rawScore.ToString());
                            sqlConnection.Open();
                            SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                            // If several rows match, the last one read decides the result.
                            while (sqlDataReader.Read())
                            {
                                if (sqlDataReader["ScaledScore"] != DBNull.Value)
                                {
                                    scaledScore = Convert.ToInt32(sqlDataReader["ScaledScore"]);
                                }
                                else
                                {
                                    // A matched row whose ScaledScore is null counts as 0, not as
                                    // missing.
                                    scaledScore = 0;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Query or conversion failures go to the exception helper. Whether null is
                    // then returned depends on that helper.
                    ExceptionHelper.LogAndThrowException(ex);
                }
            }
            return scaledScore;
        }

        #endregion

        #region getSWAgeGroup
        /// <summary>
        /// Picks a broad age-band label from the form name and the age in years. Unknown form names
        /// return an empty string.
        /// </summary>
        public String getSWAgeGroup(String form, int ageInYears, int ageInMonths)
        {
            var age = "";
            try
            {
                // On the parent/caregiver form, years 1 to 5 give "1-5 yrs". Every other year,
                // including 0 and anything above 5, gives "0-11 mo".
                if (form == "Parent/Primary Caregiver")
                {
                    if (ageInYears >= 1 && ageInYears <= 5)
                    {
                        age = "1-5 yrs";
                    }
                    else
                    {
                        age = "0-11 mo";
                    }
                }
                else if (form == "Teacher/Daycare Provider")
                {
                    // The teacher/daycare, school-age and adult forms each have a single band
                    // whatever the age.
                    age = "2-5 yrs";
                }
                else if (form == "Parent" || form == "Teacher")
                {
                    age = "5-21 yrs";
                }
                else if (form == "Adult-Self" || form == "Adult-Other")
                {
                    age = "16-89 yrs";
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            // The try block only assigns string constants, so the result is always one of the
            // labels above or empty.
            return age;
        }
        #endregion

        #region getScaledScoreAgeGroup
        /// <summary>
        /// Builds the age-band key that the scaled-score table is indexed by, from the form name,
        /// whole years and extra months. Band widths differ by form and age. A form name not
        /// listed, or a year outside that form's range, returns an empty string, and the
        /// scaled-score lookup then finds no row. The labels must match the AgeGroup values stored
        /// in DRAVITEC_ScaledScore exactly.
        /// </summary>
        public String getScaledScoreAgeGroup(String form, int ageInYears, int ageInMonths)
        {
            var age = "";
            try
            {
                if (form == "Parent/Primary Caregiver")
                {
                    // Infants under one year get a band for each single month. For example, 0
                    // years 7 months gives "0y7m".
                    if (ageInYears == 0)
                    {
                        switch (ageInMonths)
                        {
                            case 1:
                                age = "0y1m";
                                break;
                            case 2:
                                age = "0y2m";
                                break;
                            case 3:
                                age = "0y3m";
                                break;
                            case 4:
                                age = "0y4m";
                                break;
                            case 5:
                                age = "0y5m";
                                break;
                            case 6:
                                age = "0y6m";
                                break;
                            case 7:
                                age = "0y7m";
                                break;
                            case 8:
                                age = "0y8m";
                                break;
                            case 9:
                                age = "0y9m";
                                break;
                            case 10:
                                age = "0y10m";
                                break;
                            case 11:
                                age = "0y11m";
                                break;
                            // Month 0 and any month outside 1 to 11 all map to "0y0m".
                            default:
                                age = "0y0m";
                                break;

                        }
                    }
                    else if (ageInYears == 1)
                    {
                        // Year 1 uses two-month bands, for example 1y5m gives "1y4m-1y5m".
                        if (ageInMonths >= 0 && ageInMonths <= 1)
                        {
                            age = "1y0m-1y1m";
                        }
                        else if (ageInMonths >= 2 && ageInMonths <= 3)
                        {
                            age = "1y2m-1y3m";
                        }
                        else if (ageInMonths >= 4 && ageInMonths <= 5)
                        {
                            age = "1y4m-1y5m";
                        }
                        else if (ageInMonths >= 6 && ageInMonths <= 7)
                        {
                            age = "1y6m-1y7m";
                        }
                        else if (ageInMonths >= 8 && ageInMonths <= 9)
                        {
                            age = "1y8m-1y9m";
                        }
                        else
                        {
                            // This catches months 10 and 11, and also any month above 11 or below
                            // 0.
                            age = "1y10m-1y11m";
                        }
                    }
                    else if (ageInYears == 2)
                    {
                        // Years 2 to 5 use three-month bands. The final else takes months 9 to 11
                        // and any out-of-range month, for example 2y10m gives "2y9m-2y11m".
                        if (ageInMonths >= 0 && ageInMonths <= 2)
                        {
                            age = "2y0m-2y2m";
                        }
                        else if (ageInMonths >= 3 && ageInMonths <= 5)
                        {
                            age = "2y3m-2y5m";
                        }
                        else if (ageInMonths >= 6 && ageInMonths <= 8)
                        {
                            age = "2y6m-2y8m";
                        }
                        else
                        {
                            age = "2y9m-2y11m";
                        }
                    }
                    else if (ageInYears == 3)
                    {
                        if (ageInMonths >= 0 && ageInMonths <= 2)
                        {
                            age = "3y0m-3y2m";
                        }
                        else if (ageInMonths >= 3 && ageInMonths <= 5)
                        {
                            age = "3y3m-3y5m";
                        }
                        else if (ageInMonths >= 6 && ageInMonths <= 8)
                        {
                            age = "3y6m-3y8m";
                        }
                        else
                        {
                            age = "3y9m-3y11m";
                        }
                    }
                    else if (ageInYears == 4)
                    {
                        if (ageInMonths >= 0 && ageInMonths <= 2)
                        {
                            age = "4y0m-4y2m";
                        }
                        else if (ageInMonths >= 3 && ageInMonths <= 5)
                        {
                            age = "4y3m-4y5m";
                        }
                        else if (ageInMonths >= 6 && ageInMonths <= 8)
                        {
                            age = "4y6m-4y8m";
                        }
                        else
                        {
                            age = "4y9m-4y11m";
                        }
                    }
                    else if (ageInYears == 5)
                    {
                        if (ageInMonths >= 0 && ageInMonths <= 2)
                        {
                            age = "5y0m-5y2m";
                        }
                        else if (ageInMonths >= 3 && ageInMonths <= 5)
                        {
                            age = "5y3m-5y5m";
                        }
                        else if (ageInMonths >= 6 && ageInMonths <= 8)
                        {
                            age = "5y6m-5y8m";
                        }
                        else
                        {
                            age = "5y9m-5y11m";
                        }
                    }
                }
                else if (form == "Teacher/Daycare Provider")
                {
                    // The teacher/daycare form uses the same three-month bands for years 2 to 5.
                    // Years 0, 1 and 6 or more yield an empty string.
                    if (ageInYears == 2)
                    {
                        if (ageInMonths >= 0 && ageInMonths <= 2)
                        {
                            age = "2y0m-2y2m";
                        }
                        else if (ageInMonths >= 3 && ageInMonths <= 5)
                        {
                            age = "2y3m-2y5m";
                        }
                        else if (ageInMonths >= 6 && ageInMonths <= 8)
                        {
                            age = "2y6m-2y8m";
                        }
                        else
                        {
                            age = "2y9m-2y11m";
                        }
                    }
                    else if (ageInYears == 3)
                    {
                        if (ageInMonths >= 0 && ageInMonths <= 2)
                        {
                            age = "3y0m-3y2m";
                        }
                        else if (ageInMonths >= 3 && ageInMonths <= 5)
                        {
                            age = "3y3m-3y5m";
                        }
                        else if (ageInMonths >= 6 && ageInMonths <= 8)
                        {
                            age = "3y6m-3y8m";
                        }
                        else
                        {
                            age = "3y9m-3y11m";
                        }
                    }
                    else if (ageInYears == 4)
                    {
                        if (ageInMonths >= 0 && ageInMonths <= 2)
                        {
                            age = "4y0m-4y2m";
                        }
                        else if (ageInMonths >= 3 && ageInMonths <= 5)
                        {
                            age = "4y3m-4y5m";
                        }
                        else if (ageInMonths >= 6 && ageInMonths <= 8)
                        {
                            age = "4y6m-4y8m";
                        }
                        else
                        {
                            age = "4y9m-4y11m";
                        }
                    }
                    else if (ageInYears == 5)
                    {
                        if (ageInMonths >= 0 && ageInMonths <= 2)
                        {
                            age = "5y0m-5y2m";
                        }
                        else if (ageInMonths >= 3 && ageInMonths <= 5)
                        {
                            age = "5y3m-5y5m";
                        }
                        else if (ageInMonths >= 6 && ageInMonths <= 8)
                        {
                            age = "5y6m-5y8m";
                        }
                        else
                        {
                            age = "5y9m-5y11m";
                        }
                    }
                }
                else if (form == "Parent" || form == "Teacher")
                {
                    // School-age forms use four-month bands for years 5 to 12, for example 7y5m
                    // gives "7y4m-7y7m". Years below 5 or above 21 match no case and return an
                    // empty string.
                    switch (ageInYears)
                    {
                        case 5:
                            if (ageInMonths >= 0 && ageInMonths <= 3)
                            {
                                age = "5y0m-5y3m";
                            }
                            else if (ageInMonths >= 4 && ageInMonths <= 7)
                            {
                                age = "5y4m-5y7m";
                            }
                            else
                            {
                                age = "5y8m-5y11m";
                            }
                            break;
                        case 6:
                            if (ageInMonths >= 0 && ageInMonths <= 3)
                            {
                                age = "6y0m-6y3m";
                            }
                            else if (ageInMonths >= 4 && ageInMonths <= 7)
                            {
                                age = "6y4m-6y7m";
                            }
                            else
                            {
                                age = "6y8m-6y11m";
                            }
                            break;
                        case 7:
                            if (ageInMonths >= 0 && ageInMonths <= 3)
                            {
                                age = "7y0m-7y3m";
                            }
                            else if (ageInMonths >= 4 && ageInMonths <= 7)
                            {
                                age = "7y4m-7y7m";
                            }
                            else
                            {
                                age = "7y8m-7y11m";
                            }
                            break;
                        case 8:
                            if (ageInMonths >= 0 && ageInMonths <= 3)
                            {
                                age = "8y0m-8y3m";
                            }
                            else if (ageInMonths >= 4 && ageInMonths <= 7)
                            {
                                age = "8y4m-8y7m";
                            }
                            else
                            {
                                age = "8y8m-8y11m";
                            }
                            break;
                        case 9:
                            if (ageInMonths >= 0 && ageInMonths <= 3)
                            {
                                age = "9y0m-9y3m";
                            }
                            else if (ageInMonths >= 4 && ageInMonths <= 7)
                            {
                                age = "9y4m-9y7m";
                            }
                            else
                            {
                                age = "9y8m-9y11m";
                            }
                            break;
                        case 10:
                            if (ageInMonths >= 0 && ageInMonths <= 3)
                            {
                                age = "10y0m-10y3m";
                            }
                            else if (ageInMonths >= 4 && ageInMonths <= 7)
                            {
                                age = "10y4m-10y7m";
                            }
                            else
                            {
                                age = "10y8m-10y11m";
                            }
                            break;
                        case 11:
                            if (ageInMonths >= 0 && ageInMonths <= 3)
                            {
                                age = "11y0m-11y3m";
                            }
                            else if (ageInMonths >= 4 && ageInMonths <= 7)
                            {
                                age = "11y4m-11y7m";
                            }
                            else
                            {
                                age = "11y8m-11y11m";
                            }
                            break;
                        case 12:
                            if (ageInMonths >= 0 && ageInMonths <= 3)
                            {
                                age = "12y0m-12y3m";
                            }
                            else if (ageInMonths >= 4 && ageInMonths <= 7)
                            {
                                age = "12y4m-12y7m";
                            }
                            else
                            {
                                age = "12y8m-12y11m";
                            }
                            break;
                        // From 13 through 16 each whole year is one band, and months are not
                        // considered.
                        case 13:
                            age = "13y0m-13y11m";
                            break;
                        case 14:
                            age = "14y0m-14y11m";
                            break;
                        case 15:
                            age = "15y0m-15y11m";
                            break;
                        case 16:
                            age = "16y0m-16y11m";
                            break;
                        case 17:
                        // Ages 17 through 21 all share one band.
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                            age = "17y0m-21y11m";
                            break;
                    }
                }
                else if (form == "Adult-Self" || form == "Adult-Other")
                {
                    // Adult forms band by years only. Bands are six to fifteen years wide.
                    if (ageInYears >= 16 && ageInYears <= 21)
                    {
                        age = "16y-21y";
                    }
                    else if (ageInYears >= 22 && ageInYears <= 29)
                    {
                        age = "22y-29y";
                    }
                    else if (ageInYears >= 30 && ageInYears <= 39)
                    {
                        age = "30y-39y";
                    }
                    else if (ageInYears >= 40 && ageInYears <= 49)
                    {
                        age = "40y-49y";
                    }
                    else if (ageInYears >= 50 && ageInYears <= 64)
                    {
                        age = "50y-64y";
                    }
                    else if (ageInYears >= 65 && ageInYears <= 74)
                    {
                        age = "65y-74y";
                    }
                    else
                    {
                        // Every year not matched above, including ages under 16 and over 89, falls
                        // into the oldest band.
                        age = "75y-89y";
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.LogAndThrowException(ex);
            }
            // Only the empty default and the constant labels above can be returned.
            return age;
        }
        #endregion
    }
}
