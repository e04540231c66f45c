/*
 * Tests uniting COMTRADE records by hand and through the background service, plus the rules that
 * pattern and prefix settings enforce. Each test instance gets its own temp folder, made in the
 * constructor and deleted in Dispose. WriteRecord builds a record with ComtradeTests.MakeRecord
 * and puts its start 2 ms before the trigger. The manual tests run ManualUnionOscill data through
 * ComtradeOperations.LoadOscills and UniteComtrades. The service test starts UniteOscillsService,
 * waits for its folder watchers with WaitForWatchers, moves records in and polls the result
 * folder. The producer's private grouping is reached by reflection.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using AutoUnionOscilCore.Model;
using AutoUnionOscilCore.Services;
using Comtrade;
using UnionOscilCore.Model;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>037 AutoUnionOscilCore: uniting oscillograms by hand and automatically, and its settings rules.</summary>
    public class AutoUnionTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance per test, so the GUID gives each test a folder no
        /// other test touches.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "union-tests-" + Guid.NewGuid().ToString("N"));

        public AutoUnionTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Only IOException is swallowed, so a file still held open does not fail an otherwise
            // passing test.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private static void WriteRecord(string cfgPath, string station, DateTime trigger, double[] ia)
        {
            using (var record = ComtradeTests.MakeRecord(FileType.Ascii, station, ia))
            {
                // The start is 2 ms before the trigger, so two records whose triggers differ by 1
                // ms also have starts 1 ms apart.
                record.CfgLayout.StartPoint = new Timestamp(trigger.AddMilliseconds(-2));
                record.CfgLayout.TriggerPoint = new Timestamp(trigger);
                record.SaveFiles(cfgPath, false, false);
            }
        }

        [Fact]
        public void Two_oscillograms_chosen_by_hand_are_united_under_their_prefixes()
        {
            // as HealthMonitor's manual union does: files listed in ManualUnionOscill, prefixes set, united, saved
            var t = new DateTime(2024, 2, 1, 10, 0, 0, 2);
            var first = Path.Combine(_dir, "a.cfg");
            var second = Path.Combine(_dir, "b.cfg");
            WriteRecord(first, "PS-1", t, new[] { 1.0, 2.0, 3.0, 4.0 });
            // This trigger is 1 ms later than the first, which is one sample at the 1000 Hz these
            // records use.
            WriteRecord(second, "PS-2", t.AddMilliseconds(1), new[] { 10.0, 20.0, 30.0, 40.0 });

            var union = new ManualUnionOscill { ResultOscillogramFolder = _dir };
            foreach (var path in new[] { first, second })
                union.OscillsCollection.Add(new OscillogramInfo(new global::Comtrade.Comtrade(path, false), path, union, false));
            // Each prefix becomes the front of that record's channel names in the united record,
            // as in "Bay1 - Ia".
            union.OscillsCollection[0].Prefix = "Bay1";
            union.OscillsCollection[1].Prefix = "Bay2";
            Assert.True(union.OscillsCollection.All(o => o.ExistFile));

            // Loading by path reads both files again rather than reusing the Comtrade objects made
            // for OscillogramInfo.
            var comtrades = ComtradeOperations.LoadOscills(union.OscillsCollection.Select(x => x.OscillogramPath).ToList(), null, true, false);
            // The prefix list is passed in the same order as the loaded records, so prefix i names
            // record i's channels.
            var united = ComtradeOperations.UniteComtrades(comtrades, union.OscillsCollection.Select(x => x.Prefix).ToList(), Encoding.UTF8, union.UseMinFrequency);
            var result = Path.Combine(_dir, "united.cfg");
            united.SaveFiles(result);

            using (var back = new global::Comtrade.Comtrade(result))
            {
                var layout = back.CfgLayout;
                Assert.Equal(new[] { "Bay1 - Ia", "Bay2 - Ia" }, layout.AnalogChannels.Select(c => c.ChId).ToArray());
                // Channel numbers are renumbered 1 and 2 across the united record, not kept at
                // each source's own 1.
                Assert.Equal(new[] { 1, 2 }, layout.AnalogChannels.Select(c => c.An).ToArray());
                Assert.Equal(new[] { "Bay1 - Trip", "Bay2 - Trip" }, layout.DigitalChannels.Select(c => c.ChId).ToArray());
                // the second record starts 1 ms (one sample at 1000 Hz) later: NaN before it, NaN after the first ends
                Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0, double.NaN }, layout.AnalogChannels[0].AValues.ToArray());
                // Trace: the first record covers samples 0 to 3 and the second covers 1 to 4. The
                // united span is 5 samples, with NaN where a record has no data.
                Assert.Equal(new[] { double.NaN, 10.0, 20.0, 30.0, 40.0 }, layout.AnalogChannels[1].AValues.ToArray());
            }
        }

        /// <summary>
        /// With the minimum frequency chosen, the 1000 Hz record sets the rate; otherwise the 2000
        /// Hz record does.
        /// </summary>
        [Theory]
        [InlineData(true, 1000)]
        [InlineData(false, 2000)]
        public void Oscillograms_of_different_rates_are_resampled_to_the_chosen_one(bool useMinFrequency, int expectedRate)
        {
            // the same 8 ms ramp recorded at 1000 Hz and at 2000 Hz
            var slow = ComtradeTests.MakeRecord(FileType.Ascii, "PS-1", Enumerable.Range(0, 9).Select(i => (double)i).ToArray(),
                                                Enumerable.Range(0, 9).Select(i => i >= 4).ToArray(), 1000);
            // Sample i at 2000 Hz holds i / 2, the time in ms, so both records carry the same
            // ramp. Each digital signal switches at 4 ms: sample 4 at 1000 Hz and sample 8 at 2000
            // Hz.
            var fast = ComtradeTests.MakeRecord(FileType.Ascii, "PS-2", Enumerable.Range(0, 17).Select(i => i / 2.0).ToArray(),
                                                Enumerable.Range(0, 17).Select(i => i >= 8).ToArray(), 2000);

            var united = ComtradeOperations.UniteComtrades(new[] { slow, fast }, new[] { "A", "B" }.ToList(), Encoding.UTF8, useMinFrequency);

            var layout = united.CfgLayout;
            // 8 ms at the chosen rate plus the sample at time zero gives 9 samples at 1000 Hz and
            // 17 at 2000 Hz.
            var samples = 8 * expectedRate / 1000 + 1;
            Assert.Equal(expectedRate, layout.SamplingFrequency.Samplings.Single().Samp);
            Assert.Equal(samples, layout.Timestamps.Count);
            foreach (var channel in layout.AnalogChannels)
            {
                Assert.Equal(samples, channel.AValues.Count);
                // a ramp stays a ramp; the last resampled point is taken one period early (ComtradeOperations says so), so it is left out
                for (var i = 0; i < samples - 1; i++)
                    Assert.Equal(i * 1000.0 / expectedRate, channel.AValues[i], 6);
            }
            foreach (var channel in layout.DigitalChannels)
                Assert.Equal(Enumerable.Range(0, samples).Select(i => (bool?)(i * 1000 / expectedRate >= 4)).ToArray(), channel.DValues.ToArray());
        }

        /// <summary>
        /// Waits until the service's producer watches its device folders, however late the thread
        /// pool starts it: unreadable records are dropped into a device folder until the pattern's
        /// log names one, as the producer logs each record it cannot read.
        /// </summary>
        internal static void WaitForWatchers(string deviceFolder, string logPath)
        {
            // Probing continues for up to 60 seconds in total, with a new file name each round so
            // the producer sees a new file.
            var watch = Stopwatch.StartNew();
            for (var i = 0; watch.Elapsed < TimeSpan.FromSeconds(60); i++)
            {
                // An empty .cfg cannot be read as a record, which makes the producer log it.
                File.WriteAllText(Path.Combine(deviceFolder, "probe" + i + ".cfg"), string.Empty);
                Thread.Sleep(500);
                if (File.Exists(logPath) && File.ReadAllText(logPath).Contains("probe"))
                    return;
            }
            // This is reached only when the log never names a probe within the time limit.
            throw new TimeoutException("No watcher on " + deviceFolder);
        }

        [Fact]
        public void Service_unites_new_oscillograms_of_all_devices_of_a_pattern()
        {
            var dev1 = Directory.CreateDirectory(Path.Combine(_dir, "dev1")).FullName;
            var dev2 = Directory.CreateDirectory(Path.Combine(_dir, "dev2")).FullName;
            // The service writes the united record, its .txt report and the pattern's log into
            // this folder.
            var result = Directory.CreateDirectory(Path.Combine(_dir, "result")).FullName;

            var settings = new PatternSettings();
            // With default settings one pattern is added, which Single relies on.
            new PatternSettingsService().AddNewPatterns(settings);
            var pattern = settings.Patterns.Single();
            pattern.ResultOscillogramFolder = result;
            pattern.WaitingPeriod = 60;
            pattern.Devices.Add(new DeviceInfo { FolderPath = dev1, Prefix = "T1" });
            pattern.Devices.Add(new DeviceInfo { FolderPath = dev2, Prefix = "T2" });

            var service = new UniteOscillsService();
            // The returned task is kept so the test can check afterwards that the service did not
            // fault.
            var run = service.StartAsync(settings);
            try
            {
                // Watching dev1 alone is taken as enough: the wait ends as soon as a probe from
                // dev1 appears in the pattern log.
                WaitForWatchers(dev1, Path.Combine(result, pattern.Name + ".log"));
                var t = new DateTime(2024, 2, 1, 10, 0, 0, 2);
                // written aside and moved in, the .dat first, so the producer never reads a half-written record
                WriteRecord(Path.Combine(_dir, "r1.cfg"), "PS-1", t, new[] { 1.0, 2.0, 3.0, 4.0 });
                // The triggers are 100 ms apart, below the SignalDifferenceTime of 500 that the
                // settings test reads back from newly added patterns, so both land in one group.
                WriteRecord(Path.Combine(_dir, "r2.cfg"), "PS-2", t.AddMilliseconds(100), new[] { 5.0, 6.0, 7.0, 8.0 });
                foreach (var record in new[] { Tuple.Create("r1", dev1), Tuple.Create("r2", dev2) })
                    foreach (var ext in new[] { ".dat", ".cfg" })
                        File.Move(Path.Combine(_dir, record.Item1 + ext), Path.Combine(record.Item2, record.Item1 + ext));

                string[] united = new string[0];
                var watch = Stopwatch.StartNew();
                // The loop waits for the .txt report beside the united .cfg, not just the .cfg,
                // and gives up after 20 seconds so a stalled service fails the assertions below.
                while (watch.Elapsed < TimeSpan.FromSeconds(20) && (united.Length == 0 || !File.Exists(Path.ChangeExtension(united[0], ".txt"))))
                {
                    Thread.Sleep(200);
                    united = Directory.GetFiles(result, "*.cfg");
                }

                Assert.Single(united);
                Thread.Sleep(200);
                using (var back = new global::Comtrade.Comtrade(united[0]))
                    Assert.Equal(new[] { "T1 - Ia", "T2 - Ia" }, back.CfgLayout.AnalogChannels.Select(c => c.ChId).ToArray());
                // The report line must carry the count 2/2, meaning both devices' records were
                // united.
                Assert.Contains(File.ReadAllLines(Path.ChangeExtension(united[0], ".txt")), l => l.Contains("Успешно (2/2)"));
                Assert.False(run.IsFaulted);
            }
            finally
            {
                // Cancel runs in finally, so the service stops even when an assertion fails.
                service.Cancel();
            }
        }

        [Fact]
        public void Pattern_settings_keep_names_unique_and_survive_save_and_load()
        {
            // PatternCountToAdd makes each AddNewPatterns call add two patterns.
            var settings = new PatternSettings { PatternCountToAdd = 2 };
            var service = new PatternSettingsService();
            service.AddNewPatterns(settings);
            service.RemovePattern(settings, settings.Patterns[0]);
            // Trace: the first call makes patterns 1 and 2, and removing the first leaves 2. The
            // next call fills the lowest free number, 1, and then 3.
            service.AddNewPatterns(settings);
            // the lowest free number is reused
            Assert.Equal(new[] { "Шаблон_2", "Шаблон_1", "Шаблон_3" }, settings.Patterns.Select(p => p.Name).ToArray());

            var pattern = settings.Patterns[0];
            pattern.Devices.Add(new DeviceInfo { FolderPath = "/osc/a", Prefix = "A1" });
            pattern.Devices.Add(new DeviceInfo { FolderPath = "/osc/b", Prefix = "B.2" });
            // Moving the second device by -1 puts B.2 first.
            new PatternService().MoveDeviceInfo(pattern, pattern.Devices[1], -1);
            new PatternService().MoveDeviceInfo(pattern, pattern.Devices[0], -1); // off the top: ignored
            pattern.SaveFormatUnionOscill = ComtradeFile.Cff;

            var file = Path.Combine(_dir, "patterns.xml");
            SaveLoadService.Save(settings, file);
            var loaded = SaveLoadService.Load<PatternSettings>(file);
            Assert.Equal(3, loaded.Patterns.Count);
            // The order after the moves and the chosen save format both survive the XML round
            // trip.
            Assert.Equal(new[] { "B.2", "A1" }, loaded.Patterns[0].Devices.Select(d => d.Prefix).ToArray());
            Assert.Equal(ComtradeFile.Cff, loaded.Patterns[0].SaveFormatUnionOscill);
            // SignalDifferenceTime is never set in this test, so 500 is the value a new pattern
            // starts with and keeps through save and load.
            Assert.Equal(500, loaded.Patterns[0].SignalDifferenceTime);
        }

        [Fact]
        public void Bad_prefixes_and_counts_are_refused()
        {
            var device = new DeviceInfo { Prefix = "Ячейка.1" };
            // The space and the exclamation mark are refused, while the dot and the Cyrillic
            // letters above are accepted. The refused value does not replace the old one.
            Assert.ThrowsAny<Exception>(() => device.Prefix = "T 1!");
            Assert.Equal("Ячейка.1", device.Prefix);

            var union = new ManualUnionOscill();
            var path = Path.Combine(_dir, "a.cfg");
            WriteRecord(path, "PS-1", new DateTime(2024, 2, 1), new[] { 1.0, 2.0, 3.0, 4.0 });
            var info = new OscillogramInfo(new global::Comtrade.Comtrade(path, false), path, union, false);
            // After the refused assignment the union still reports its records as invalid, until a
            // valid prefix is set.
            var ex = Assert.ThrowsAny<Exception>(() => info.Prefix = "T 1");
            Assert.Contains("Префикс", ex.Message);
            Assert.False(union.IsValidOscills);
            info.Prefix = "T1";
            Assert.True(union.IsValidOscills);

            // Zero devices to add and 1000 patterns to add are both out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Pattern { DeviceInfoCountToAdd = 0 });
            Assert.Throws<ArgumentOutOfRangeException>(() => new PatternSettings { PatternCountToAdd = 1000 });
        }

        [Fact]
        public void A_record_within_reach_of_two_trigger_windows_is_grouped_only_once()
        {
            // triggers at 0, 8 and 15 ms with a 10 ms tolerance: 8 joins the group of 0, 15 starts its own
            var pattern = new Pattern { SignalDifferenceTime = 10 };
            var t = new DateTime(2024, 2, 1, 10, 0, 0);
            var records = new[] { 0, 8, 15 }.Select(ms => new OscilInfo { TriggerTime = new Timestamp(t.AddMilliseconds(ms)) }).ToList();
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // The producer type is not public, so it is fetched from the service's assembly and
            // built through its non-public constructor with the pattern.
            var type = typeof(UniteOscillsService).Assembly.GetType("AutoUnionOscilCore.Services.UniteOscilsTaskProducer");
            var producer = Activator.CreateInstance(type, flags, null, new object[] { pattern }, null);
            var groups = (System.Collections.Generic.IEnumerable<IGrouping<Timestamp, OscilInfo>>)type
                .GetMethod("GroupByTriggerTime", flags).Invoke(producer, new object[] { records, pattern });
            // Record 15 is within 10 ms of 8, but 8 already belongs to the group of 0, so 15 is
            // grouped alone and no record appears twice.
            Assert.Equal(new[] { 2, 1 }, groups.Select(g => g.Count()).ToArray());
        }
    }
}
