/*
 * Covers the validation helpers and the model comparison that need no database: e-mail format,
 * column length limits, turning blank text into null, and InstancePropertiesEqual.
 */
using Dravitec.Helpers;
using Dravitec.Models;
using Xunit;

namespace Dravitec.Tests
{
    /// <summary>
    /// The input rules that the client and administration screens rest on, and the unsaved-changes
    /// check of the screens that ask before closing.
    /// </summary>
    public class ClientRulesTests
    {
        [Fact]
        public void AnEmailIsOptionalButMustLookLikeAnAddressWhenGiven()
        {
            // Null and whitespace-only input count as no e-mail and pass. Surrounding spaces and
            // an apostrophe before the at sign are accepted. A domain without a dot, a space in
            // place of the at sign, and a doubled at sign all fail.
            Assert.True(ClientHelper.IsEmailValid(null));
            Assert.True(ClientHelper.IsEmailValid("  "));
            Assert.True(ClientHelper.IsEmailValid(" pat.o'neil@example.org "));
            Assert.False(ClientHelper.IsEmailValid("pat@example"));
            Assert.False(ClientHelper.IsEmailValid("pat at example.org"));
            Assert.False(ClientHelper.IsEmailValid("pat@@example.org"));
        }

        [Fact]
        public void TextLengthsFollowTheColumnsOfTheirTable()
        {
            // Limits are looked up by table and column name: 50 characters pass for FirstName, 51
            // fail for LastName, 100 pass for Email and 151 fail for an administration's
            // Description. The last two cases reject even short text.
            Assert.True(DataValidationHelper.IsStringLengthValid(new string('a', 50), "Client", "FirstName"));
            Assert.False(DataValidationHelper.IsStringLengthValid(new string('a', 51), "Client", "LastName"));
            Assert.True(DataValidationHelper.IsStringLengthValid(new string('a', 100), "Client", "Email"));
            Assert.False(DataValidationHelper.IsStringLengthValid(new string('a', 151), "Administration", "Description"));
            Assert.False(DataValidationHelper.IsStringLengthValid("ABCDEF", "MiddleInitial", null));
            Assert.False(DataValidationHelper.IsStringLengthValid("a", "Client", "Notes"));
        }

        [Fact]
        public void BlankTextIsStoredAsNullAndOtherTextTrimmed()
        {
            // Whitespace-only text and null both become null, and other text is trimmed at both
            // ends.
            Assert.Null(DataValidationHelper.StringToNull("   "));
            Assert.Null(DataValidationHelper.StringToNull(null));
            Assert.Equal("Springfield", DataValidationHelper.StringToNull(" Springfield "));
        }

        [Fact]
        public void AViewHasChangedWhenAPropertyOtherThanTheIgnoredOnesDiffers()
        {
            // InstancePropertiesEqual compares the two models property by property. Property names
            // passed after the other model are left out of the comparison, and comparing with null
            // gives false.
            var saved = new ClientModel { FirstName = "Ari", LastName = "Stone", Email = null };
            var shown = new ClientModel { FirstName = "Ari", LastName = "Stone", Email = null };

            Assert.True(saved.InstancePropertiesEqual(shown));
            shown.Email = "ari@example.org";
            Assert.False(saved.InstancePropertiesEqual(shown));
            Assert.True(saved.InstancePropertiesEqual(shown, "Email"));
            Assert.False(saved.InstancePropertiesEqual(null));
        }
    }
}
