/*
 * Checks the norm look-ups used in scoring: age-group labels, scaled scores, composite scores,
 * strength and weakness values, comparison types, domain comparisons and scatter critical values.
 * Most tests first turn a form and an age into an age-group label and assert it. They then insert
 * norm rows keyed by that label and call the look-up with the same label, so label and stored rows
 * must agree exactly. Each norm table has its own age bands, so one age gives different labels for
 * different tables.
 */
using System;
using System.Globalization;
using Dravitec.Services;
using Xunit;

namespace Dravitec.Tests
{
    /// <summary>
    /// The norm look-ups of ReportService, called as ReportService.GetReportData calls them when it scores a
    /// form, on rows these tests put into the DRAVITEC_* tables (the schema creates them empty). Raw scores
    /// and sums are values no other row uses.
    /// </summary>
    [Collection("Database")]
    public class NormLookupTests
    {
        private readonly ReportService service = new ReportService();

        /// <summary>
        /// Values come back as text; parsing with the invariant culture reads 2.5 as two and a half
        /// even on cultures that write a decimal comma.
        /// </summary>
        private static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void AScaledScoreIsFoundForTheFormAgeGroupScaleAndRawScore()
        {
            // 7 years 5 months falls in the four-month scaled-score band 7y4m-7y7m.
            string ageGroup = service.getScaledScoreAgeGroup("Parent", 7, 5);
            Assert.Equal("7y4m-7y7m", ageGroup);
            // The three rows share raw score 9101 and differ only in age group or form, so getting
            // 11 rather than 9 or 8 proves both are matched.
            TestDb.Execute("INSERT INTO DRAVITEC_ScaledScore (Form, AgeGroup, Scale, RawScore, ScaledScore) VALUES " +
                   "('Parent', '7y4m-7y7m', 'Com', 9101, 11), ('Parent', '7y8m-7y11m', 'Com', 9101, 9), ('Teacher', '7y4m-7y7m', 'Com', 9101, 8)");

            // The last argument is a skipped-item count; -1 does not block the look-up.
            Assert.Equal(11, service.getScaledScores("Parent", ageGroup, "Com", 9101, -1));
        }

        [Fact]
        public void AScaledScoreIsZeroWithoutARawScoreOrWithThreeSkipsAndNullWhenNoRowMatches()
        {
            string ageGroup = service.getScaledScoreAgeGroup("Adult-Self", 35, 0);
            Assert.Equal("30y-39y", ageGroup);
            TestDb.Execute("INSERT INTO DRAVITEC_ScaledScore (Form, AgeGroup, Scale, RawScore, ScaledScore) VALUES " +
                   "('Adult-Self', '30y-39y', 'WkMo', 9102, 12), ('Adult-Self', '30y-39y', 'SC', 9103, NULL)");

            // the Work/Motor code is written WkMo and WKMO in the code: the look-up ignores case
            Assert.Equal(12, service.getScaledScores("Adult-Self", ageGroup, "WKMO", 9102, 2));
            // Three skipped items make the area unscorable, so 0 comes back even though a row
            // matches.
            Assert.Equal(0, service.getScaledScores("Adult-Self", ageGroup, "WkMo", 9102, 3));
            // No raw score also gives 0.
            Assert.Equal(0, service.getScaledScores("Adult-Self", ageGroup, "WkMo", null, -1));
            // A matching row whose ScaledScore is NULL gives 0, while no matching row at all gives
            // null, as the next two calls show.
            Assert.Equal(0, service.getScaledScores("Adult-Self", ageGroup, "SC", 9103, -1));
            Assert.Null(service.getScaledScores("Adult-Self", ageGroup, "SC", 9104, -1));
            // The form name is part of the match: Adult-Other finds nothing among the Adult-Self
            // rows.
            Assert.Null(service.getScaledScores("Adult-Other", ageGroup, "WkMo", 9102, -1));
        }

        [Fact]
        public void ACompositeScoreIsFoundForTheSumOfScaledScoresInTheNormsAgeGroup()
        {
            // 14 years 3 months lands in the norms band 13y-14y.
            string ageGroup = service.getNormsAgeGroup("Teacher", 14, 3);
            Assert.Equal("13y-14y", ageGroup);
            TestDb.Execute("INSERT INTO DRAVITEC_NORMS (Form, AgeGroup, GACDomainName, SumOfScaleScore, StandardScore, Percentile, CI90Description, CI95Description) VALUES " +
                   "('Teacher', '13y-14y', 'Conceptual', 9201, 104, '61', '99-109', '98-110'), " +
                   "('Teacher', '13y-14y', 'Social', 9201, 70, '2', '65-75', '64-76')");

            // The domain name picks the row among those with the same sum: Conceptual gets 104,
            // not the Social row's 70.
            var score = service.getCompositeScore("Teacher", ageGroup, "Conceptual", 9201);

            Assert.Equal("104", score.StandardScore);
            Assert.Equal("61", score.PercentileRank);
            Assert.Equal("99-109", score.ConfidenceInterval90);
            Assert.Equal("98-110", score.ConfidenceInterval95);
            // With no Practical row, a score object still comes back, with null fields.
            var none = service.getCompositeScore("Teacher", ageGroup, "Practical", 9201);
            Assert.Null(none.StandardScore);
            Assert.Null(none.PercentileRank);
        }

        [Fact]
        public void TheAgeGroupsOfTheThreeNormTablesFollowTheirOwnBands()
        {
            // a child of 1 year 9 months on the Parent/Primary Caregiver form
            Assert.Equal("1y8m-1y9m", service.getScaledScoreAgeGroup("Parent/Primary Caregiver", 1, 9));
            // For the same child, the norms table uses the four-month band 1y8m-1y11m and the
            // strength and weakness table the wider 1-5 yrs.
            Assert.Equal("1y8m-1y11m", service.getNormsAgeGroup("Parent/Primary Caregiver", 1, 9));
            Assert.Equal("1-5 yrs", service.getSWAgeGroup("Parent/Primary Caregiver", 1, 9));
            // Under one year, the strength and weakness label is 0-11 mo; 0 years 0 months has a
            // scaled-score group of its own.
            Assert.Equal("0-11 mo", service.getSWAgeGroup("Parent/Primary Caregiver", 0, 11));
            Assert.Equal("0y0m", service.getScaledScoreAgeGroup("Parent/Primary Caregiver", 0, 0));
            // band edges
            Assert.Equal("5y8m-5y11m", service.getScaledScoreAgeGroup("Teacher", 5, 8));
            // 21 years 11 months is still in the top Parent band.
            Assert.Equal("17y-21y", service.getNormsAgeGroup("Parent", 21, 11));
            Assert.Equal("2y6m-2y11m", service.getNormsAgeGroup("Teacher/Daycare Provider", 2, 6));
            Assert.Equal("75y-89y", service.getNormsAgeGroup("Adult-Other", 75, 0));
            Assert.Equal("16-89 yrs", service.getSWAgeGroup("Adult-Other", 40, 0));
            // outside a form's ages there is no group, so no norm row can match
            Assert.Equal("", service.getNormsAgeGroup("Parent", 4, 0));
            Assert.Equal("", service.getScaledScoreAgeGroup("Teacher/Daycare Provider", 6, 0));
        }

        [Fact]
        public void StrengthAndWeaknessValuesAreFoundForTheComparisonTheUserChose()
        {
            // 3 years 2 months gives 1-5 yrs, matching the rows inserted next.
            string ageGroup = service.getSWAgeGroup("Parent/Primary Caregiver", 3, 2);
            TestDb.Execute("INSERT INTO DRAVITEC_StrengthAndWeakness (Form, AgeGroup, ComparisonUsed, Scale, Significance, BaseRate5Percent, BaseRate15Percent) VALUES " +
                   "('Parent/Primary Caregiver', '1-5 yrs', 'Domain', 'Soc', 2.5, 4.25, 3.75), " +
                   "('Parent/Primary Caregiver', '1-5 yrs', 'GAC', 'Soc', 1.5, 3.25, 2.75)");

            // Domain Means maps to the stored comparison code Domain.
            string comparison = service.getComparisonType("Parent/Primary Caregiver", "Domain Means", null, null);
            var sw = service.getStrengthAndWeakness("Parent/Primary Caregiver", ageGroup, "Soc", comparison);

            Assert.Equal("Domain", comparison);
            // Significance comes back as CriticalValue and the two base-rate columns as BaseRate5
            // and BaseRate15, all as text.
            Assert.Equal(2.5, Number(sw.CriticalValue));
            Assert.Equal(4.25, Number(sw.BaseRate5));
            Assert.Equal(3.75, Number(sw.BaseRate15));
            // With no row for the scale, CriticalValue stays null.
            Assert.Null(service.getStrengthAndWeakness("Parent/Primary Caregiver", ageGroup, "HS", comparison).CriticalValue);
        }

        [Fact]
        public void AdultsWithAScorableWorkAreaAreComparedWithTheWorkVariant()
        {
            // Adult-Other under GAC Mean, with a Work raw score of 20 and no skips, gets GAC-w.
            // Adult-Self with no Work score and Teacher with one both get GAC, and Domain Means
            // gives Domain.
            Assert.Equal("GAC-w", service.getComparisonType("Adult-Other", "GAC Mean", 20, 0));
            Assert.Equal("Domain", service.getComparisonType("Adult-Other", "Domain Means", 20, 3));
            Assert.Equal("GAC", service.getComparisonType("Adult-Self", "GAC Mean", null, null));
            Assert.Equal("GAC", service.getComparisonType("Teacher", "GAC Mean", 20, 0));
        }

        [Fact]
        public void DomainComparisonCriticalValuesComeFromTheAgeGroupsRowAndBaseRatesFromTheFormsRow()
        {
            // Critical values are stored per form and age group; the base-rate row has no age
            // group and holds one set per form. Its 99s in the critical-value columns would show
            // if that row were read for critical values.
            TestDb.Execute("INSERT INTO DRAVITEC_DomainComparison (LookupType, Form, AgeGroup, CONSOCriticalValue, CONPRCriticalValue, SOPRCriticalValue, CONgtSOBaseRate15) VALUES " +
                   "('Critical Value', 'Adult-Other', '65y-74y', 9.5, 8.25, 7, NULL), " +
                   "('Critical Value', 'Adult-Other', '50y-64y', 1, 1, 1, NULL), " +
                   "('Base Rate', 'Adult-Other', NULL, 99, 99, 99, 21.5)");
            // The base-rate columns left out of the INSERT are filled by an UPDATE on the
            // base-rate row.
            TestDb.Execute("UPDATE DRAVITEC_DomainComparison SET CONgtSOBaseRate5 = 6.5, SOltPRBaseRate15 = 17, SOltPRBaseRate5 = 4 WHERE LookupType = 'Base Rate' AND Form = 'Adult-Other'");

            // 70 years 4 months picks the 65y-74y row, not the 50y-64y one.
            var critical = service.getDomainComparisonCriticalValue("Adult-Other", 70, 4);
            Assert.Equal(9.5, critical.CO_SOCriticalValue);
            Assert.Equal(8.25, critical.CO_PRCriticalValue);
            Assert.Equal(7, critical.SO_PRCriticalValue);

            var baseRate = service.getDomainComparisonBaseRate("Adult-Other");
            Assert.Equal(21.5, baseRate.CONgtSOBaseRate15);
            Assert.Equal(6.5, baseRate.CONgtSOBaseRate5);
            Assert.Equal(17, baseRate.SOltPRBaseRate15);
            Assert.Equal(4, baseRate.SOltPRBaseRate5);
            // A base-rate column never set stays null.
            Assert.Null(baseRate.CONltSOBaseRate15);

            // no row for the age group or the form: nothing, and no error
            Assert.Null(service.getDomainComparisonCriticalValue("Adult-Other", 80, 0).CO_SOCriticalValue);
            // A GUID in the form name makes sure no row exists for it.
            Assert.Null(service.getDomainComparisonBaseRate("Adult-Self-" + Guid.NewGuid()).CONgtSOBaseRate15);
        }

        [Fact]
        public void TheScatterCriticalValueIsFoundForTheSkillAreaNamesOfTheHighestAndLowestArea()
        {
            // Rows hold scale codes in highest, lowest order; the two Teacher rows swap the pair,
            // so the results prove that order counts.
            TestDb.Execute("INSERT INTO DRAVITEC_Scatter (Form, HighestScale, LowestScale, CriticalValue) VALUES " +
                   "('Teacher', 'WkMo', 'HLSL', 5.5), ('Teacher', 'HLSL', 'WkMo', 4.5), ('Parent', 'FA', 'Soc', 3.5)");

            // The look-up takes display names and maps them to codes: Work and Motor to WkMo,
            // School Living and Home Living to HLSL, Functional Pre-Academics to FA, and Social to
            // Soc.
            Assert.Equal(5.5, service.getScatterCriticalValue("Teacher", "Work", "School Living"));
            Assert.Equal(4.5, service.getScatterCriticalValue("Teacher", "Home Living", "Motor"));
            Assert.Equal(3.5, service.getScatterCriticalValue("Parent", "Functional Pre-Academics", "Social"));
            // An unmatched pair gives 0, not null.
            Assert.Equal(0, service.getScatterCriticalValue("Teacher", "Work", "Leisure"));
        }
    }
}
