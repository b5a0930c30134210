/*
 * Runs where no USB key is attached and expects both licence checks to report no licence.
 */
using Dravitec.Services;
using Xunit;

namespace Dravitec.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void WithoutTheUsbKeyNeitherLicenceIsFound()
        {
            Assert.False(KeyCheck.HasSALicense());
            Assert.False(KeyCheck.HasIPLicense());
        }
    }
}
