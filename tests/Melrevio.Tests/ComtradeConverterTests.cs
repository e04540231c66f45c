using System;
using System.Linq;
using Comtrade;
using System.IO;
using Melrevio.Comtrade.DataModels.Hdr;
using Melrevio.Comtrade.DataModels.Inf;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>039 Melrevio.Comtrade: the INF sections 023 writes beside a converted oscillogram.</summary>
    public class ComtradeConverterTests
    {
        [Fact]
        public void InfFileDescriptionAndRecordInformationComeFromTheRecord()
        {
            using (var record = ComtradeTests.MakeRecord(FileType.Binary, "PS-9", rate: 2000))
            {
                var lines = new PublicFileDescription(record.CfgLayout).ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal("[Public File_Description]", lines[0]);
                Assert.Contains("Station_Name=PS-9", lines);
                Assert.Contains("Recording_Device_ID=Term7", lines);
                Assert.Contains("Analog_Channel_Count=1", lines);
                Assert.Contains("Status_Channel_Count=1", lines);
                Assert.Contains("File_Type=BINARY", lines);
                Assert.Contains("Trigger_Time=01/02/2024,10:00:00.002", lines);

                // the record's current channel (unit "A") gives the current extremes; no voltage channel
                var info = new PublicRecordInformation(record.CfgLayout).ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal("[Public Record_Information]", info[0]);
                Assert.Contains("Source=BRADENEX-SP", info);
                Assert.Contains(info, l => l.StartsWith("max_current=") && l.EndsWith(" A") && l != "max_current= A");
            }
        }
        [Fact]
        public void HdrTriggerInfoIsTheMatrixInputWhoseChannelRises()
        {
            var dir = Path.Combine(Path.GetTempPath(), "hdr-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var config = ReportsTests.CreateConfig(dir);
                // the record's discrete channel "Trip" rises at sample 1 (1 ms at 1000 samples a second)
                config.Matrix.AddRow().Imos.Name = "Trip";
                using (var record = ComtradeTests.MakeRecord(FileType.Ascii))
                {
                    var hdr = new HdrDataSource(config, record.CfgLayout);
                    var info = Assert.Single(hdr.ImosInfos);
                    Assert.Equal("Trip", info.TriggerCondition);
                    Assert.Equal(0.001m, info.TimeFromStart);
                    Assert.Equal(record.CfgLayout.StartPoint.AddSeconds(0.001m), info.ImosTriggerDt);
                    Assert.Null(info.ElectricalEquipment);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
