using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Arm4.Model;
using Arm4.View;
using HealthMonitor.View;
using Melrevio.Base;
using Melrevio.ConvertToComtrade;
using Melrevio.CZGLib.CZG;
using TerminalSimulator;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 034 HealthMonitor: the mail of downloaded oscillograms (what builds of it without 012's terminal model),
    /// the oscillogram download through 012's TermConnection.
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
    
        /// <summary>
        /// HealthMonitor's oscillogram download (HealthDataTerminal.DownloadOscillT200) against the
        /// shipped terminal stand-in, as far as it runs without WPF (HealthDataTerminal's view models
        /// and 012's visible log need PresentationFramework, which Mono lacks, and the unpacking of
        /// a packed .aNN record the native archiver): the records of C:\Oscill\ listed and their
        /// info read through 012's TermConnection client, the record downloaded by
        /// TermConnection.DownloadFile with the extended file function (as GetDescription sets it
        /// for a 7.1.1.2 terminal with the setting's default) keeping the terminal's date, and
        /// converted to COMTRADE as the download converts it.
        /// </summary>
        [Fact]
        public void OscillogramOfTheTerminalIsDownloadedThroughTermConnectionAndConverted()
        {
            var shipped = Path.GetDirectoryName(typeof(HealthMonitorTests).Assembly.Location);
            var terminal = Terminal.Load(Path.Combine(shipped, "terminal.txt"));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var server = Task.Run(() => TerminalSimulator.Program.Serve(listener.AcceptTcpClient(), terminal, false));
            var dir = Path.Combine(Path.GetTempPath(), "hm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                using (var connection = new TermConnection(ConnectionType.Tcp, "127.0.0.1", 1, 0, port) { ExtendedFileFunc = true })
                {
                    Assert.True(connection.Client.Connect(false));
                    var record = Assert.Single(connection.Client.GetFilesList(OscListViewModelBase.OscPath));
                    Assert.Equal("bay1.o01", record);
                    var info = connection.Client.GetFileInfo(OscListViewModelBase.OscPath + record);
                    var local = Path.Combine(dir, record);
                    Assert.True(connection.DownloadFile(info.Path, local, info));
                    Assert.Equal(File.ReadAllBytes(Path.Combine(shipped, "disk", "OSCILL", "bay1.o01")), File.ReadAllBytes(local));
                    Assert.Equal(info.Date, File.GetLastWriteTime(local));

                    OscillConverter.ServerConvert(local, dir, out var config, null, null);
                    config.Dispose();
                    using (var comtrade = new global::Comtrade.Comtrade(Path.Combine(dir, "bay1_o01.cfg")))
                    {
                        Assert.Equal("Bay 1", comtrade.CfgLayout.GeneralInfo.RecDevId);
                        Assert.Equal(2, comtrade.CfgLayout.DigitalChannels.Length);
                    }
                }
                Assert.True(server.Wait(5000));
            }
            finally
            {
                listener.Stop();
                Directory.Delete(dir, true);
            }
        }
    }
}
