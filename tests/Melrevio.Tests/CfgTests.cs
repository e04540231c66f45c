using Cfg;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// Cfg: firmware versions of a terminal (which core goes with a configuration version, and
    /// version ordering). The Modbus client of Cfg is not in the build yet.
    /// </summary>
    public class CfgTests
    {
        [Fact]
        public void CoreVersionIsFoundForConfigurationAndAdvVersions()
        {
            // 4.5.0.8 appears in one row only; 4.2.0.1 of Adv appears in two rows and the last wins.
            Assert.Equal("7.1.0.8", VersionHistory.GetCoreByCzg("4.5.0.8"));
            Assert.Equal("7.0.0.0", VersionHistory.GetCoreByAdv("4.2.0.1"));
            Assert.Null(VersionHistory.GetCoreByCzg("9.9.9.9"));
        }

        [Fact]
        public void VersionsCompareByNumberNotByText()
        {
            Version v10 = "7.1.0.10";
            Assert.True(v10 > "7.1.0.9");
            Assert.True(((Version)"4.1.0.0").IsConfigSeries200());
            Assert.False(((Version)"4.0.3.2").IsConfigSeries200());
            Assert.False(Version.TryParse("7.1", out var bad));
            Assert.Equal("0.0.0.0", bad.ToString());
        }
    }
}
