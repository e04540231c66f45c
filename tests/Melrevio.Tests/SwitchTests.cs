using System;
using System.Collections.Generic;
using Melrevio.Switch;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>009 Melrevio.Switch: switch events read from the terminal's switch journal.</summary>
    public class SwitchTests
    {
        /// <summary>A 16-byte journal record: BCD time, switch, phase, state code, vector, float value.</summary>
        private static List<byte> Record(byte stateCode, float value)
        {
            var data = new List<byte> { 0x30, 0x15, 0x10, 0x01, 0x02, 0x24, 0, 0, 2, 1, stateCode, 0 };
            data.AddRange(BitConverter.GetBytes(value));
            return data;
        }

        [Fact]
        public void TestCodesOfTheJournalAreTestEventsAndOthersAreNot()
        {
            // the newer code table (config 4.5.0.3 and later): 0x81 is a test trip, 0x01 a real one
            var test = SwitchEvent.ParseEvent(Record(0x81, 12.5f), 0, 8, true);
            Assert.Equal(SwitchState.TestOff, test.State);
            Assert.True(test.IsTestEvent);
            Assert.Equal(new DateTime(2024, 2, 1, 10, 15, 30), test.Date);
            Assert.Equal(2, test.SwitchNo);
            Assert.Equal(1, test.SwitchPhaseNo);
            Assert.Equal(12.5, test.Value);

            var real = SwitchEvent.ParseEvent(Record(0x01, 3f), 0, 8, true);
            Assert.Equal(SwitchState.Off, real.State);
            Assert.False(real.IsTestEvent);

            // the older table gives 0x01 another meaning, and an unknown code no test flag
            Assert.Equal(SwitchState.On, SwitchEvent.ParseEvent(Record(0x01, 3f), 0, 8, false).State);
            Assert.False(SwitchEvent.ParseEvent(Record(0x55, 3f), 0, 8, false).IsTestEvent);
        }
    }
}
