using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Arm4.Model;
using Arm4.View;
using AutoUnionOscilCore.Model;
using AutoUnionOscilCore.Services;
using Comtrade;
using HealthMonitor;
using HealthMonitor.View;
using Melrevio.Base;
using Melrevio.ConvertToComtrade;
using Melrevio.CZGLib.CZG;
using TerminalSimulator;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 034 HealthMonitor: the mail of downloaded oscillograms, the automatic union of downloaded oscillograms,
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
        public void AutoUnionSwitchUnitesTwoDownloadedOscillograms()
        {
            // automatic union: the switch (AutoUnionOscillEnable, set by the tray and the settings
            // dialog, runs Run(value)) starts 037 over the patterns' device folders, here the
            // download folders of two terminals; their two oscillograms, moved in as the download
            // moves them, are united; switched off, it unites no more
            var dir = Path.Combine(Path.GetTempPath(), "hm-union-" + Guid.NewGuid().ToString("N"));
            var folderSettings = new Melrevio.Gate.OscManager.OscillFolderSettings { BasePath = Path.Combine(dir, "osc") };
            var day = new DateTime(2026, 12, 13, 10, 15, 0);
            var folders = new[] { "T200", "T300" }.Select(n => Directory.CreateDirectory(folderSettings
                .GetPath(day, new Arm4.Model.TermDescription { Caption = "PS-110", Name = n, Num = "1" })).FullName).ToArray();
            var result = Directory.CreateDirectory(Path.Combine(dir, "united")).FullName;

            var patterns = new PatternSettings();
            new PatternSettingsService().AddNewPatterns(patterns);
            var pattern = patterns.Patterns.Single();
            pattern.ResultOscillogramFolder = result;
            pattern.WaitingPeriod = 60;
            pattern.Devices.Add(new DeviceInfo { FolderPath = folders[0], Prefix = "T200" });
            pattern.Devices.Add(new DeviceInfo { FolderPath = folders[1], Prefix = "T300" });
            HealthMonitorAutoUnionSettings.Inst.PatternSettings = patterns;
            try
            {
                HealthMonitorAutoUnionSettings.Inst.Run(true);
                AutoUnionTests.WaitForWatchers(folders[0], Path.Combine(result, pattern.Name + ".log"));
                for (var i = 0; i < 2; i++)
                {
                    var temp = Directory.CreateDirectory(Path.Combine(dir, "temp" + i)).FullName;
                    var cfg = Path.Combine(temp, "osc.cfg");
                    using (var record = ComtradeTests.MakeRecord(FileType.Ascii, "PS-110", new[] { 1.0 + i, 2.0, 3.0, 4.0 }))
                    {
                        record.CfgLayout.StartPoint = new Timestamp(day.AddMilliseconds(10 * i - 2));
                        record.CfgLayout.TriggerPoint = new Timestamp(day.AddMilliseconds(10 * i));
                        record.SaveFiles(cfg, false, false);
                    }
                    File.Move(cfg, Path.Combine(folders[i], "osc.cfg"));
                    File.Move(Path.ChangeExtension(cfg, ".dat"), Path.Combine(folders[i], "osc.dat"));
                }

                string[] united = new string[0];
                var watch = Stopwatch.StartNew();
                while (watch.Elapsed < TimeSpan.FromSeconds(20) && (united.Length == 0 || !File.Exists(Path.ChangeExtension(united[0], ".txt"))))
                {
                    Thread.Sleep(200);
                    united = Directory.GetFiles(result, "*.cfg");
                }
                Assert.Single(united);
                Thread.Sleep(200);
                using (var back = new global::Comtrade.Comtrade(united[0]))
                    Assert.Equal(new[] { "T200 - Ia", "T300 - Ia" }, back.CfgLayout.AnalogChannels.Select(c => c.ChId).ToArray());

                HealthMonitorAutoUnionSettings.Inst.Run(false);
                Thread.Sleep(2500);
                foreach (var folder in folders)
                    foreach (var ext in new[] { ".dat", ".cfg" })
                        File.Copy(Path.Combine(folder, "osc" + ext), Path.Combine(folder, "osc2" + ext));
                Thread.Sleep(3000);
                Assert.Single(Directory.GetFiles(result, "*.cfg"));
            }
            finally
            {
                HealthMonitorAutoUnionSettings.Inst.Run(false);
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }
    
        /// <summary>
        /// HealthMonitor's oscillogram download (HealthDataTerminal.DownloadOscillT200) against the
        /// shipped terminal stand-in, as far as it runs without WPF (HealthDataTerminal's view models
        /// and 012's visible log need PresentationFramework, which Mono lacks, and the unpacking of
        /// a packed .aNN record the native archiver): the records of C:\Oscill\ listed and their
        /// info read through 012's TermConnection client, the record downloaded by
        /// TermConnection.DownloadFile with the extended file function (as GetDescription sets it
        /// for a 7.1.0.9 terminal with the setting's default) keeping the terminal's date, and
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
                    var record = "bay1.o01"; // beside it its packed copy bay1.a01
                    Assert.Contains(record, connection.Client.GetFilesList(OscListViewModelBase.OscPath));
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

        [Fact]
        public void UsbConnectionIsAFailedDescriptionLoadAndNotACrash()
        {
            // DataTerminal builds no TermConnection for USB (nor COM); Connecting's worker thread
            // hands that null to LoadDescription, which must report the failure, not throw
            var line = new LineSettings();
            line.TermConnectionData.ConnectionType = ConnectionType.USB;
            line.TermConnectionData.Address = "COM3";
            var terminal = new DataTerminal(line);
            terminal.Dispose(); // stops its poll timer; LoadDescription does not need it
            const System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic
                | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
            var connection = typeof(DataTerminal).GetMethod("CreateTermConnection", hidden)
                .Invoke(null, new object[] { line.TermConnectionData });
            var args = new[] { connection, null };
            Assert.False((bool)typeof(DataTerminal).GetMethod("LoadDescription", hidden).Invoke(terminal, args));
            Assert.IsType<NullReferenceException>(args[1]);
        }
    }
}
