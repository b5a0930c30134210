/*
 * Checks ReportService's scoring rules on ReportModel forms built in memory, with no database.
 * FormWithAllAreas builds a form where every area can be scored, and each test then clears or
 * changes single areas, the form ID or the int argument before it asserts the result. The checks
 * return yes/no answers, numeric codes, comparison names, percentile texts and band marks.
 * FormWith wraps the same builder for changes made inline.
 */
using Dravitec.Models;
using Dravitec.Services;
using Xunit;

namespace Dravitec.Tests
{
    /// <summary>
    /// The scoring rules of ReportService that need no database: which composites and scales can be
    /// scored, significance and base rates, discrepancies and the percentile texts.
    /// </summary>
    public class ScoringRulesTests
    {
        /// <summary>
        /// Passed to getScatterSigBR as a marked value, with the empty string as the other choice.
        /// </summary>
        private const string Checked = "checked=\"checked\"";
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so each test gets its own
        /// ReportService, built with no arguments.
        /// </summary>
        private readonly ReportService service = new ReportService();

        /// <summary>
        /// Every area gets raw score 40 with no skips, except Social with 2. Social therefore sits
        /// one below the three skips that the Leisure test shows make an area unscorable.
        /// </summary>
        private static ReportModel FormWithAllAreas(string formId)
        {
            return new ReportModel
            {
                FormID = formId,
                CommunicationRawScore = 40, CommunicationNumberOfSkippedItems = 0,
                CommunityUseRawScore = 40, CommunityUseNumberOfSkippedItems = 0,
                FunctionalAcademicsRawScore = 40, FunctionalAcademicsNumberOfSkippedItems = 0,
                HomeLivingRawScore = 40, HomeLivingNumberOfSkippedItems = 0,
                HealthAndSafetyRawScore = 40, HealthAndSafetyNumberOfSkippedItems = 0,
                LeisureRawScore = 40, LeisureNumberOfSkippedItems = 0,
                SelfCareRawScore = 40, SelfCareNumberOfSkippedItems = 0,
                SelfDirectionRawScore = 40, SelfDirectionNumberOfSkippedItems = 0,
                SocialRawScore = 40, SocialNumberOfSkippedItems = 2,
                MotorRawScore = 40, MotorNumberOfSkippedItems = 0
            };
        }

        [Fact]
        public void EveryCompositeIsScorableWhenEveryAreaHasARawScoreAndFewerThanThreeSkips()
        {
            var form = FormWithAllAreas("P521");

            // The int argument is the one the PPC05 test moves from 0 to 1. Here it is 10 and
            // makes no difference.
            Assert.True(service.ableToScoreGAC(form, 10));
            Assert.True(service.ableToScoreConceptual(form, 10));
            // The Social check takes no int argument, unlike the GAC, Conceptual and Practical
            // checks.
            Assert.True(service.ableToScoreSocial(form));
            Assert.True(service.ableToScorePractical(form, 10));
            // Expected false, because at least one area has a raw score and fewer than three
            // skips.
            Assert.False(service.noRawScore(form));
        }

        [Fact]
        public void ThreeSkippedItemsInOneAreaStopItsDomainAndTheGacButNotTheOthers()
        {
            var form = FormWithAllAreas("AdultS");
            // Three skips in Leisure is expected to stop the Social domain and the GAC.
            // Conceptual, Practical and the Social scales stay scorable, and Social's own 2 skips
            // still count.
            form.LeisureNumberOfSkippedItems = 3;

            Assert.False(service.ableToScoreSocial(form));
            Assert.False(service.ableToScoreGAC(form, 30));
            Assert.True(service.ableToScoreConceptual(form, 30));
            Assert.True(service.ableToScorePractical(form, 30));
            Assert.True(service.anySocialScoreScale(form));
        }

        [Fact]
        public void InfantsOnThePpc05NeedNeitherFunctionalAcademicsNorCommunityUseNorHomeLiving()
        {
            var form = FormWithAllAreas("PPC05");
            // The three areas are cleared on the same form, so only the int argument differs
            // between the two groups of asserts.
            form.FunctionalAcademicsRawScore = null;
            form.CommunityUseRawScore = null;
            form.HomeLivingRawScore = null;

            Assert.True(service.ableToScoreGAC(form, 0));
            Assert.True(service.ableToScoreConceptual(form, 0));
            Assert.True(service.ableToScorePractical(form, 0));

            // from one year on the same form needs them
            Assert.False(service.ableToScoreGAC(form, 1));
            // With the int argument at 1, the same cleared form is expected to fail all three
            // checks.
            Assert.False(service.ableToScoreConceptual(form, 1));
            Assert.False(service.ableToScorePractical(form, 1));
        }

        [Fact]
        public void TheTdp25PracticalDomainHasNoCommunityUse()
        {
            var form = FormWithAllAreas("TDP25");
            form.CommunityUseRawScore = null;

            Assert.True(service.ableToScorePractical(form, 4));
            Assert.True(service.ableToScoreGAC(form, 4));
            Assert.False(service.ableToScorePractical(FormWith("P521", f => f.CommunityUseRawScore = null), 10));
        }

        [Fact]
        public void OneScorableScaleIsEnoughForItsDomainToBeReported()
        {
            // Each form sets one area, and every other area is left at its default.
            var onlyFunctionalAcademics = new ReportModel { FormID = "P521", FunctionalAcademicsRawScore = 12, FunctionalAcademicsNumberOfSkippedItems = 1 };
            var onlyHomeLiving = new ReportModel { FormID = "T521", HomeLivingRawScore = 12, HomeLivingNumberOfSkippedItems = 0 };

            Assert.True(service.anyConceptualScoreScale(onlyFunctionalAcademics, 10));
            Assert.False(service.anySocialScoreScale(onlyFunctionalAcademics));
            Assert.False(service.anyPracticalScoreScale(onlyFunctionalAcademics, 10));
            Assert.True(service.anyPracticalScoreScale(onlyHomeLiving, 10));

            // an infant's PPC05 has no functional academics or home living scale
            onlyFunctionalAcademics.FormID = "PPC05";
            // The same two objects are reused with a new form ID, so only the ID differs from the
            // earlier asserts.
            onlyHomeLiving.FormID = "PPC05";
            Assert.False(service.anyConceptualScoreScale(onlyFunctionalAcademics, 0));
            Assert.False(service.anyPracticalScoreScale(onlyHomeLiving, 0));
        }

        [Fact]
        public void AFormIsUnscorableWhenNoAreaHasARawScoreWithFewerThanThreeSkips()
        {
            Assert.True(service.noRawScore(new ReportModel { FormID = "AdultO" }));
            // A raw score with 3 skips does not count, so the form is still unscorable. With 2
            // skips, on the next line, it counts.
            Assert.True(service.noRawScore(new ReportModel { FormID = "AdultO", MotorRawScore = 20, MotorNumberOfSkippedItems = 3 }));
            Assert.False(service.noRawScore(new ReportModel { FormID = "AdultO", MotorRawScore = 20, MotorNumberOfSkippedItems = 2 }));
        }

        [Fact]
        public void ScatterIsSignificantWithALowOrHighBaseRate()
        {
            // The expected code depends on the first argument: empty gives 0. When the first is
            // marked, one empty argument after it gives 1 and two give 2.
            Assert.Equal(0, service.getScatterSigBR("", Checked, Checked));
            Assert.Equal(1, service.getScatterSigBR(Checked, "", Checked));
            Assert.Equal(1, service.getScatterSigBR(Checked, Checked, ""));
            Assert.Equal(2, service.getScatterSigBR(Checked, "", ""));
        }

        [Fact]
        public void ADiscrepancyIsSignificantFromTheCriticalValueOnInEitherDirection()
        {
            // Traced cases against a critical value of 9.0: exactly 9.0 gives 1, -12.5 gives 2,
            // 8.9 gives 0, and a null discrepancy gives -1.
            Assert.Equal(1, service.getDiscrepancyComparison(9.0, 9.0));
            Assert.Equal(2, service.getDiscrepancyComparison(-12.5, 9.0));
            Assert.Equal(0, service.getDiscrepancyComparison(8.9, 9.0));
            Assert.Equal(-1, service.getDiscrepancyComparison(null, 9.0));
        }

        [Fact]
        public void TheComparisonUsedDependsOnTheGroupAndOnAScoredWorkAreaOfTheAdultForms()
        {
            // The last argument at 0 or 2 adds the "-w" suffix and 3 does not. A third argument of
            // -1 also drops the suffix, and so does the Parent group.
            Assert.Equal("GAC-w", service.getComparisonType("Adult-Self", "GAC Mean", 30, 0));
            Assert.Equal("Domain-w", service.getComparisonType("Adult-Other", "Domain Means", 30, 2));
            Assert.Equal("GAC", service.getComparisonType("Adult-Self", "GAC Mean", 30, 3));
            Assert.Equal("Domain", service.getComparisonType("Adult-Other", "Domain Means", -1, 0));
            Assert.Equal("Domain", service.getComparisonType("Parent", "Domain Means", 30, 0));
        }

        [Fact]
        public void PercentileTextsAndRespondentMarks()
        {
            // Strings starting with "<" or ">" get their own wording. A plain number gets the "as
            // high as or higher than" text.
            Assert.Equal("and within the lowest 0.1% of scores", service.getPercentText("<0.1"));
            Assert.Equal("and higher than the scores of over 90%", service.getPercentText(">90"));
            Assert.Equal("as high as or higher than 37%", service.getPercentText("37"));

            // Each case checks that the given percentile puts "X" on one band property of the
            // returned mark.
            Assert.Equal("X", service.getRespondentCompositeScoreXMark("0.3").ExLow);
            Assert.Equal("X", service.getRespondentCompositeScoreXMark("8").Low);
            Assert.Equal("X", service.getRespondentCompositeScoreXMark("50").Avg);
            Assert.Equal("X", service.getRespondentCompositeScoreXMark("75").AbAvg);
            Assert.Equal("X", service.getRespondentCompositeScoreXMark(">90").High);
            Assert.Equal("X", service.getRespondentCompositeScoreXMark("98").VryHigh);
        }

        /// <summary>
        /// The change runs after the full form is built, so a test can vary one area inline.
        /// </summary>
        private static ReportModel FormWith(string formId, System.Action<ReportModel> change)
        {
            var form = FormWithAllAreas(formId);
            change(form);
            return form;
        }
    }
}
