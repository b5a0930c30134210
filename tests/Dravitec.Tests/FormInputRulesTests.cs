/*
 * Checks the static input helpers that the rating-form screens call: range messages, digit-only
 * typing, FSIQ trimming, assessment-date checks and age wording. No database is touched, so the
 * class belongs to no test collection.
 */
using Dravitec.Helpers;
using Xunit;

namespace Dravitec.Tests
{
    /// <summary>
    /// The input rules that the rating-form screens rest on: raw scores and item counts, the FSIQ of
    /// the summary statement, the assessment date and the age text.
    /// </summary>
    public class FormInputRulesTests
    {
        [Fact]
        public void RawScoreRangeNamesTheSkillAreaInItsMessage()
        {
            string msg;

            // The range is inclusive: 66 passes with an empty message and 67 fails. The optional
            // last argument puts the skill area into the message; without it the message is
            // generic.
            Assert.True(DataValidationHelper.IsRangeValid(0, 66, 66, out msg, "Communication"));
            Assert.Equal(string.Empty, msg);
            Assert.False(DataValidationHelper.IsRangeValid(0, 66, 67, out msg, "Communication"));
            Assert.Equal("The raw score value for Communication must be 66 or less", msg);
            Assert.False(DataValidationHelper.IsRangeValid(40, 160, 39, out msg));
            Assert.Equal("Value must be 40 or greater", msg);
        }

        [Fact]
        public void OnlyNumbersMayBeTypedIntoScoreBoxes()
        {
            // Only digits pass; a letter or a space is refused.
            Assert.True(DataValidationHelper.IsTextAllowed("12"));
            Assert.False(DataValidationHelper.IsTextAllowed("1a"));
            Assert.False(DataValidationHelper.IsTextAllowed(" "));
        }

        [Fact]
        public void FsiqTypingDropsTheLastCharacterWhenTheValueLeavesTheTestsRange()
        {
            string msg, newVal;

            // The three flags choose which test's FSIQ range applies. Under the first, 1550
            // exceeds the top of 155, so the last typed character is dropped to give 155 and a
            // message is set. Under the second, 160 is kept; under the third, the trailing
            // non-digit is dropped.
            FSIQValidationHelper.FSIQText_TextChanged("150", true, false, false, out msg, out newVal);
            Assert.Equal("150", newVal);
            FSIQValidationHelper.FSIQText_TextChanged("1550", true, false, false, out msg, out newVal);
            Assert.Equal("155", newVal);
            Assert.Equal("Value must be 155 or less", msg);
            FSIQValidationHelper.FSIQText_TextChanged("160", false, true, false, out msg, out newVal);
            Assert.Equal("160", newVal);
            FSIQValidationHelper.FSIQText_TextChanged("12x", false, false, true, out msg, out newVal);
            Assert.Equal("12", newVal);
        }

        [Fact]
        public void FsiqLeavingTheBoxReportsAValueBelowTheTestsMinimum()
        {
            string msg, newVal;

            // Leaving the box checks the lower end: 40 is below the first test's minimum of 41,
            // while the third test accepts it with an empty message.
            FSIQValidationHelper.FSIQText_PreviewLostKeyboardFocus("40", true, false, false, out msg, out newVal);
            Assert.Equal("Value must be 41 or greater", msg);
            FSIQValidationHelper.FSIQText_PreviewLostKeyboardFocus("40", false, false, true, out msg, out newVal);
            Assert.Equal(string.Empty, msg);
        }

        [Fact]
        public void AnAssessmentDateMustBeARealDateAndNotInTheFuture()
        {
            bool isFuture;

            // Arguments go day, year, month. The result is true for a real date not in the future;
            // February 31 fails with isFuture false, and a date next year fails with isFuture
            // true.
            Assert.True(AgeCalculationHelper.validateAgeDateIsFuture("15", "2015", "6", out isFuture));
            Assert.False(isFuture);
            Assert.False(AgeCalculationHelper.validateAgeDateIsFuture("31", "2015", "2", out isFuture));
            Assert.False(isFuture);
            Assert.False(AgeCalculationHelper.validateAgeDateIsFuture("1", (System.DateTime.Today.Year + 1).ToString(), "1", out isFuture));
            Assert.True(isFuture);
        }

        [Fact]
        public void AgeTextInYearsAndMonths()
        {
            // Singular and plural follow the counts, and a zero part is left out: 5 years, not 5
            // years and 0 months.
            Assert.Equal("1 year and 2 months", AgeCalculationHelper.GetAgeText(1, 2));
            Assert.Equal("5 years", AgeCalculationHelper.GetAgeText(5, 0));
            Assert.Equal("1 month", AgeCalculationHelper.GetAgeText(0, 1));
        }
    }
}
