using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.CzgServices.Reports_v6;
using Melrevio.CZGLib.CZG2;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>022 configurator: the XML reports its MainForm starts (015 OPC and 103 XML generators; the IEC 104 server one needs a 4.5.1.3 configuration, newer than the version registry here).</summary>
    public class CzgGeneratorTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "CzgGeneratorTests_" + Guid.NewGuid().ToString("N"));

        public CzgGeneratorTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // The sheets are read before they are written to a file (writing ends with a message box).
        private class OpcProbe : OPCDataXmlReportGenerator
        {
            public List<KeyValuePair<string, List<string[]>>> Sheets(CzgConfig2 c) => GetSheets(c).ToList();
        }

        private class P103Probe : Protocol103DataXmlReportGenerator
        {
            public List<KeyValuePair<string, List<string[]>>> Sheets(CzgConfig2 c) => GetSheets(c).ToList();
        }

        [Fact]
        public void OpcXmlReportSplitsTheCabinetNameIntoModelAndConfiguration()
        {
            var config = ReportsTests.CreateConfig();
            config.Client.Name = "ШЭ2607-041";
            var sheet = new OpcProbe().Sheets(config).Single();

            Assert.Equal(Melrevio.CzgServices.Properties.Resources.ModbusSheetName_ListOfPCSSignals, sheet.Key);
            Assert.Equal(new[] { "ШЭ2607-041", "2607", "041" }, sheet.Value[0].Skip(1).Take(3).ToArray());

            config.Client.Name = "Bay 7";
            Assert.Equal(new[] { "??????", "???" }, new OpcProbe().Sheets(config).Single().Value[0].Skip(2).Take(2).ToArray());
        }

        [Fact]
        public void Protocol103XmlReportHeadsTheDiscreteSignalsWithTheConfiguration()
        {
            var config = ReportsTests.CreateConfig();
            config.Client.Name = "Bay 7";
            config.Client.DeliveryName = "Substation North";
            var sheet = new P103Probe().Sheets(config).Single();

            Assert.Equal(Melrevio.CzgServices.Properties.Resources.ProtocolData103_104SheetName_BinarySignals, sheet.Key);
            Assert.Equal("#Substation North Bay 7", sheet.Value[0][0]);
            // every signal row: number, name, function, information number, description
            Assert.All(sheet.Value.Skip(1), row => Assert.Equal(5, row.Length));
        }
    }
}
