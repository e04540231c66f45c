using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Syrotec.WpfLibrary.EventService;
using Syrotec.WpfLibrary.ViewModels;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>016 Syrotec.WpfLibrary: the analogues view model of a terminal.</summary>
    public class WpfLibraryTests
    {
        /// <summary>
        /// The view model lists the terminal's described inputs and, subscribed to its measures
        /// manager, fills them from a read of the analogue input values.
        /// </summary>
        [Fact]
        public void AnaloguesViewModelShowsTheInputValuesTheTerminalReads()
        {
            var config = ReportsTests.CreateConfig();
            var terminal = new Terminal(null, TerminalHostApp.ARM, CzgConfigLanguage.Russian) { Config = config, Config91 = config, IsADSP2191 = true };
            terminal.MapMeasurements = new MapMeasurements(terminal);
            terminal.AnMeasuresManager.Terminal = terminal;
            var description = terminal.MapMeasurements.AnaloguesDescription;
            description.AnalogueInputs.Add(new AnInputDesc(description, 2, "Ua", "Ua", "Ua", true, true, 100f, 1000f, 0));

            var viewModel = new AnaloguesViewModel();
            viewModel.Initialize(terminal);
            Assert.Equal("1. Ua", viewModel.AnaloguesValues.Single().Name);

            // a read of the inputs block: 4-byte header, then value, angle and frequency
            var data = new List<byte>(new byte[4]);
            foreach (var f in new[] { 57.5f, 30f, 50f }) data.AddRange(BitConverter.GetBytes(f));
            terminal.AnMeasuresManager.Handle(data, (MemReaderInfo)null, 3);

            var row = viewModel.AnaloguesValues.Single();
            Assert.Equal(57.5, row.Secondary, 3);
            Assert.Equal(57500, row.Primary, 1);
            Assert.Equal(0.575, row.Relative, 3);
            Assert.Equal(30, row.Angle, 3);
            Assert.Equal(50, row.Frequency, 3);
        }

        /// <summary>
        /// A timeline file as a tab saves it (EventContainer, BinaryFormatter) opens as a tab with its
        /// events; a file holding another type is refused with a SerializationException.
        /// </summary>
        [Fact]
        public void TimelineFileOpensOnlyAnEventContainer()
        {
            var dir = Path.Combine(Path.GetTempPath(), "timeline-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var day = new DateTime(2015, 2, 9);
                var file = Path.Combine(dir, "events.regx");
                using (var fs = File.Create(file))
                    new BinaryFormatter().Serialize(fs, new EventContainer
                    {
                        EventDevices = new[] { new Device { Id = 1, Name = "BE2704 021" } },
                        EventCategories = new[] { new Category { Id = 2, Name = "D" } },
                        Events = new[] { new Event { DeviceId = 1, SignalId = 73, CatId = 2, Name = "Alarm reset", Value = true, Time = day.AddHours(11) } },
                        EventDates = new[] { day },
                        StartDate = day,
                        EndDate = day.AddDays(1).AddTicks(-1)
                    });

                var tab = new TimelineTabViewModel(null, file);
                Assert.Equal("Alarm reset", tab.Events.Single().Name);
                Assert.Equal(new[] { day }, tab.EventDates);

                var other = Path.Combine(dir, "other.regx");
                using (var fs = File.Create(other))
                    new BinaryFormatter().Serialize(fs, new ArrayList { new DirectoryInfo(dir) });
                Assert.Throws<SerializationException>(() => new TimelineTabViewModel(null, other));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
