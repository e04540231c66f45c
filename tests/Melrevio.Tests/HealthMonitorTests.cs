using HealthMonitor.View;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 034 HealthMonitor: the mail of downloaded oscillograms (what builds of it without 012's terminal model).
    /// </summary>
    public class HealthMonitorTests
    {
        [Fact]
        public void MailSubjectTagsAreReplaced()
        {
            string subject = OscMailSettings.ReplaceTag("<Object>/<Device>: <Osc> <Date> <Time> <Object>",
                "PS-110", "Bay 2", "T200", "2026-12-13", "10:15", "osc_0001.cfg");
            Assert.Equal("PS-110/T200: osc_0001.cfg 2026-12-13 10:15 PS-110", subject);
        }

        [Fact]
        public void MailRecipientsAndServerAreChecked()
        {
            Assert.True(OscMailSettings.ValidateEmailTo(" a@b.ru, c@d.org ,", out var err));
            Assert.Equal(string.Empty, err);
            Assert.True(OscMailSettings.ValidateServerAddress("smtp.mail.local", out _));
            Assert.True(OscMailSettings.ValidateServerAddress("127.0.0.1", out _));
            Assert.False(OscMailSettings.IsValidEmail("no-at-sign"));
            Assert.True(OscMailSettings.ValidatePort("587", out _));
        }
    
        [Fact]
        public void DownloadedOscillogramIsMatchedWithTheTerminalFileByPathSizeAndDate()
        {
            // oscillogram download: the statistics count a download as still on the terminal when
            // path (any case), size and date agree; a re-recorded file of the same name does not
            var when = new System.DateTime(2026, 12, 13, 10, 15, 0);
            var downloaded = new Cfg.Modbus.FileInfo { Path = @"C:\OSC\OSC_0001.DAT", Size = 4096, Date = when };
            var onTerminal = new[]
            {
                new Cfg.Modbus.FileInfo { Path = @"c:\osc\osc_0001.dat", Size = 4096, Date = when },
                new Cfg.Modbus.FileInfo { Path = @"C:\OSC\OSC_0001.DAT", Size = 4096, Date = when.AddMinutes(1) },
            };
            var comparer = new FileInfoComparer();
            Assert.Single(System.Linq.Enumerable.Intersect(new[] { downloaded }, onTerminal, comparer));
            Assert.False(comparer.Equals(downloaded, null));
            Assert.Equal(comparer.GetHashCode(downloaded), comparer.GetHashCode(onTerminal[0]));
        }

        [Fact]
        public void DownloadedOscillogramGoesToTheFolderOfItsTerminal()
        {
            // oscillogram download: the folder follows the settings (place, then date) and the
            // terminal's description: station, then device name with its number
            var settings = new Melrevio.Gate.OscManager.OscillFolderSettings
            {
                BasePath = "base",
                Ierarchy = Melrevio.Gate.OscManager.TreeIerarchy.PlaceStartDate,
                PlaceType = Melrevio.Gate.OscManager.NodePlaceType.Station | Melrevio.Gate.OscManager.NodePlaceType.Device,
                StartDateType = Melrevio.Gate.OscManager.NodeStartDateType.SubNodeYMD
            };
            var description = new Arm4.Model.TermDescription { Caption = "PS-110", ProtectedObj = "Bay 2", Name = "T200", Num = "7" };
            var path = settings.GetPath(new System.DateTime(2026, 12, 13), description);
            var sep = System.IO.Path.DirectorySeparatorChar;
            Assert.Equal("base" + sep + "PS-110" + sep + "T200_7" + sep + "2026_12_13" + sep, path);
            Assert.Equal(string.Empty, settings.GetPath(System.DateTime.Now, (Arm4.Model.TermDescription)null));
        }
    }
}
