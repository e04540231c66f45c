using System;
using System.Globalization;
using System.Threading;
using Melrevio.Common;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGGenerator;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 031 Melrevio.CZGForms and 022 configurator (Melrevio.CZGGenerator), through the code the
    /// editors and the main window run without showing a window.
    /// </summary>
    public class CzgFormsTests
    {
        [Fact]
        public void EditorCellValuesReadWithEitherDecimalSeparator()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("ru-RU");
                // the grids of the editors take "1.5" and "1,5" alike, and an exponent
                Assert.True(DataParser.TryParseDouble("1.5", out var dot));
                Assert.True(DataParser.TryParseDouble("1,5", out var comma));
                Assert.Equal(1.5, dot);
                Assert.Equal(dot, comma);
                Assert.Equal(2000.0, DataParser.ParseDouble("2e3"));
                // a thousands separator becomes a second decimal separator: rejected
                Assert.False(DataParser.TryParseDouble("1,234.5", out _));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PerFileOptionsSurviveTheSettingsString()
        {
            // the main window keeps the per-file options in Settings.CzgFilesSettings as this string
            var manager = new CzgFileSettingsManager();
            manager.LoadFromString("<CzgFileSettingsList>" +
                                   "<CzgFileSettings FilePath=\"bay1.arh\" SuppressAssigningSamplesToProtects=\"True\" />" +
                                   "<CzgFileSettings FilePath=\"bay2.arh\" />" +
                                   "</CzgFileSettingsList>");

            var again = new CzgFileSettingsManager();
            again.LoadFromString(manager.GetAsString());

            Assert.Equal(manager.GetAsString(), again.GetAsString());
            Assert.Contains("FilePath=\"bay1.arh\" SuppressAssigningSamplesToProtects=\"True\"", again.GetAsString());
            Assert.Contains("FilePath=\"bay2.arh\" SuppressAssigningSamplesToProtects=\"False\"", again.GetAsString());

            // two entries for one file are refused, and nothing half-loaded is kept
            Assert.Throws<ArgumentException>(() => again.LoadFromString(
                "<CzgFileSettingsList><CzgFileSettings FilePath=\"a.arh\" /><CzgFileSettings FilePath=\"a.arh\" /></CzgFileSettingsList>"));
            again.LoadFromString(null);
            Assert.Equal("<CzgFileSettingsList />", again.GetAsString());
        }

        [Fact]
        public void WithNoLicenceKeyTheConfiguratorRunsAsTheFreeEdition()
        {
            // as Common.HostApplicationType (and MainForm.InitLicense) pick the host type: no key
            // is made here and none is installed
            var licence = LicenseCollector.GetLicenseByFuncCode(FunctionalityCode.None);

            Assert.Equal(HostApplicationType.CzgGeneratorFree, Common.Common.GetHostApplicationTypeByLicenseMap()[licence]);
        }
    }
}
