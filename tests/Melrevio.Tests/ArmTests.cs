/*
 * Checks ARM screen logic without opening windows or talking to a device. It sorts real chains
 * with the ADC comparer, feeds output words to a lamp panel subclass, and filters access records
 * by user group and right category. It also reaches private fields and methods of the ADC settings
 * and oscillogram forms by reflection to inspect what they built. Each form gets a fresh temp path
 * and is disposed by a using block, and each terminal is built with a null first argument and a
 * configuration from ReportsTests.CreateConfig.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMForms;
using Melrevio.ARMForms.Controls;
using Melrevio.ARMForms.User;
using Melrevio.ARMLib.Data;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary> 011 ARM workstation and 035 ARM terminal screens, without windows or device. </summary>
    public class ArmTests
    {
        /// <summary> ADC service: channels are listed by ADC board, precise channel, then chain. </summary>
        [Fact]
        public void AdcServiceOrdersChainsByBoardThenChannel()
        {
            var chains = new CZGChainList(new CZGConfig());
            // The keys are chosen so board and channel disagree: Ia has the lowest channel but the
            // highest board.
            var c1 = new CZGRealChain(chains, "Ia") {ADCBlock = 2, PreciseADCChannel = 1};
            var c2 = new CZGRealChain(chains, "Ib") {ADCBlock = 1, PreciseADCChannel = 4};
            var c3 = new CZGRealChain(chains, "Ic") {ADCBlock = 1, PreciseADCChannel = 2};
            var list = new List<CZGChain> {c1, c2, c3};

            // The trace is Ic (board 1, channel 2), then Ib (board 1, channel 4), then Ia (board
            // 2), so the board is compared before the channel.
            list.Sort(new ChainsComparerByADCChannel());

            Assert.Equal(new[] {"Ic", "Ib", "Ia"}, list.Select(c => c.Name).ToArray());
        }

        /// <summary>
        /// This subclass exists only to read the protected m_State grid, at first index 0, for a
        /// given row.
        /// </summary>
        private class LampProbe : SignalsPanel1
        {
            public LampProbe(int rows) : base(rows, 1, new[] {System.Drawing.Color.Red}, new[] {System.Drawing.Color.Maroon}, null) { }
            public bool Lit(int row) => m_State[0, row];
        }

        /// <summary> Matrix screen: an output word array lights rows past 32 (word i / 32, bit i % 32). </summary>
        [Fact]
        public void MatrixLampsTakeOutputWords()
        {
            using (var panel = new LampProbe(40))
            {
                // Word 0 is 0x1, which is bit 0 and lights row 0. Word 1 is 0x80, which is bit 7
                // and lights row 32 + 7 = 39. Rows 1 and 38 map to clear bits.
                panel.SetValues(new uint[] {0x1, 0x80}, 0);

                Assert.True(panel.Lit(0));
                Assert.True(panel.Lit(39));
                Assert.False(panel.Lit(38));
                Assert.False(panel.Lit(1));
            }
        }

        /// <summary> User administration: a group's accesses are shown per right category. </summary>
        [Fact]
        public void UserAdminShowsGroupAccessesOfOneCategory()
        {
            // The third argument sets the category: 10 for right 1 and 20 for right 2.
            var rights = new RightList(new[]
            {
                new RightsRecord(1, "Measures", 10, "", "", 0),
                new RightsRecord(2, "Settings", 20, "", "", 0)
            });
            // Records 7, 8 and 10 belong to group 5 and point at rights 1, 2 and 3. Record 9
            // belongs to group 6. Right 3 is not in the right list.
            var accesses = new AccessRightsList(new[]
            {
                new AccessRightsRecord(7, 1, 5, true),
                new AccessRightsRecord(8, 2, 5, false),
                new AccessRightsRecord(9, 1, 6, true),
                new AccessRightsRecord(10, 3, 5, true)
            });

            // Only record 7 passes for group 5 and category 10. Record 8's right is in category
            // 20, and record 10's right 3 has no category at all.
            var shown = accesses.GetAccessRightsByUserGroupIDForRightGroup(5, 10, rights);

            Assert.Equal(new[] {7}, shown.Select(a => a.ID).ToArray());
            // Without the category filter, every group 5 record is kept in list order, including
            // the one whose right is unknown.
            Assert.Equal(new[] {7, 8, 10}, accesses.GetAccessRightsByGroupID(5).Select(a => a.ID).ToArray());
        }

        /// <summary> ADC settings screen: a panel is given the sensor block it was made for, also past a sensor block without outputs. </summary>
        [Fact]
        public void AdcSettingsPanelsGetTheBlocksWithOutputs()
        {
            // A sensor without outputs and its block are added before the block with outputs, so a
            // panel paired by position would land on the wrong block.
            var config = ReportsTests.CreateConfig();
            var bare = new Melrevio.CZGLib.LZG2.Blocks.LzgSensor2();
            config.LZGConfig.SensorList.Add(bare);
            config.BlockList.Add(new Melrevio.CZGLib.CZG2.Blocks.CzgSensorBlock2(bare));
            var withOutputs = new Melrevio.CZGLib.CZG2.Blocks.CzgSensorBlock2(config.LZGConfig.SensorList.First(s => s.Outputs.Count > 0));
            config.BlockList.Add(withOutputs);
            var terminal = new Melrevio.ARMLib.Terminals.TerminalE3.Terminal(null, Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM, CzgConfigLanguage.Russian) { Config = config };

            using (var form = new Melrevio.ARM.Forms2.ADCSettingForm(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N"))) { Term = terminal })
            {
                // m_ADCBlocks is private, so reflection is the only way to see which panels
                // assigning Term created.
                var panels = (List<Melrevio.ARMForms.Forms2.ADCSettingUC>)typeof(Melrevio.ARM.Forms2.ADCSettingForm)
                    .GetField("m_ADCBlocks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                // Exactly one panel exists, and it holds the block with outputs, so the bare block
                // was skipped and did not shift the pairing.
                Assert.Same(withOutputs, panels.Single().Block);
            }
        }

        /// <summary> Oscillogram list on firmware 4.5.0.1 and later: a row added from a file reply ticks Protected exactly for the records the terminal reports protected. </summary>
        [Fact]
        public void OscillogramRowShowsProtectionAsRead()
        {
            // the created configuration is of CZG version 4.5.1.2
            var terminal = new Melrevio.ARMLib.Terminals.TerminalE3.Terminal(null, Melrevio.ARMLib.Terminals.TerminalE3.TerminalHostApp.ARM, CzgConfigLanguage.Russian) { Config = ReportsTests.CreateConfig() };
            var type = typeof(Melrevio.ARM.Forms2.OscRecordsForm2);
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            using (var form = new Melrevio.ARM.Forms2.OscRecordsForm2(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N"))) { Term = terminal })
            {
                // Only index 3 of the four protection flags is set.
                type.GetField("_oscillBuffer", flags).SetValue(form, new[] { false, false, false, true });
                var add = type.GetMethod("AddOscillogramItem", flags, null, new[] { typeof(string), typeof(Melrevio.ARMLib.FileManager.FileInfoObject) }, null);
                // x.O03 goes in first and x.O02 second, so rows 0 and 1 follow that order.
                add.Invoke(form, new object[] { "x.O03", new Melrevio.ARMLib.FileManager.FileInfoObject(new System.DateTime(2024, 5, 1), 100, 0) });
                add.Invoke(form, new object[] { "x.O02", new Melrevio.ARMLib.FileManager.FileInfoObject(new System.DateTime(2024, 5, 1), 100, 0) });

                var rows = ((System.Windows.Forms.DataGridView)type.GetField("dgViewOscills", flags).GetValue(form)).Rows;
                var protectedColumn = ((System.Windows.Forms.DataGridViewColumn)type.GetField("dgColumnProtected", flags).GetValue(form)).Index;
                // The file number picks the flag: O03 reads index 3 (true) and O02 reads index 2
                // (false).
                Assert.Equal(true, rows[0].Cells[protectedColumn].Value);
                Assert.Equal(false, rows[1].Cells[protectedColumn].Value);
            }
        }
    }
}
