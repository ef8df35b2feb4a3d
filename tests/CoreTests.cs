using System.ComponentModel;
using ValreVex.Core;
using Xunit;

namespace ValreVex.Tests
{
    public class CoreTests
    {
        [Fact]
        public void LicensedComponentIsRefusedWithoutKey()
        {
            Assert.Throws<LicenseException>(() => new LicensedComponent());
        }
    }
}
