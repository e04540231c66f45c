using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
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

        /// <summary>An older switch leaves an operation below the lowest table current, taken in secondary amperes, out of the totals and counts it idle.</summary>
        [Fact]
        public void OperationBelowTheLowestTableCurrentInSecondaryAmperesIsIdleOnly()
        {
            // a first-series configuration made as New makes it: its switch library is 1.0.0.0
            const CzgConfigType type = CzgConfigType.v04_Cf_Target_FreqIndependent;
            var config = (CZGConfig)new CzgConfigFactory().Create(type,
                CZGVersionsRegistry.GetAdvVersionsFor(type).Last(), CzgConfigLanguage.Russian, null);
            var vector = config.VectorList.CreateProtectVector("Ia");
            config.VectorList.Add(vector);
            config.VectorList.SetVectorTransformation(vector, 200);
            var sw = config.SwitchList.CreateThreeSwitch();
            sw.GetPhase(0).SwitchVectors.Add(vector);
            // lowest point 1 kA primary: 1000 * 1 / 200 = 5 A secondary
            sw.SwitchTableOff.Add(new SwitchTableInfo(1, 10000));
            var device = new DeviceSwitch(config, sw);
            Assert.Equal(SwitchVersion.Sw_1_0_0_0, device.Version);

            device.AddEvent(new SwitchEvent { State = SwitchState.Off, SwitchPhaseNo = 0, VectorIndex = 0, Value = 3.0 });
            Assert.Equal(0, device.SwitchCountOff);
            Assert.Equal(1, device.IdleSwitchCountOff);
        }
    }
}
