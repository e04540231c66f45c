using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AutoUnionOscilCore.Model;
using AutoUnionOscilCore.Services;
using Comtrade;
using HealthMonitor;
using HealthMonitor.View;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 034 HealthMonitor: the mail of downloaded oscillograms, the automatic union of downloaded oscillograms.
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
                Thread.Sleep(2000); // the producer sets up its folder watchers when it starts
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
    }
}
