using System;
using System.IO;
using System.Linq;
using Melrevio.ARM;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary> 025 ARMLib: the OPC tags that TermTagManager builds from a terminal's configuration. </summary>
    public class ARMLibTagTests
    {
        /// <summary>
        /// The tag manager builds the OPC tag list of a terminal from its configuration alone,
        /// with no device attached.
        /// </summary>
        [Fact]
        public void TagManagerBuildsTheTagListFromTheConfiguration()
        {
            var config = ReportsTests.CreateConfig();
            var terminal = new Terminal(null, TerminalHostApp.ARM, CzgConfigLanguage.Russian) { Config = config, Config91 = config, IsADSP2191 = true };
            terminal.MapMeasurements = new MapMeasurements(terminal);

            var tags = new TermTagManager(terminal).AllTags;

            Assert.DoesNotContain(null, tags);
            Assert.Equal(tags.Count, tags.Select(t => t.ID).Distinct().Count());
            Assert.DoesNotContain(tags, t => t.IsChanged());
            var pps = tags.Single(t => t.ID == "HardwareSync.[PPSFLAG]");
            Assert.Equal((uint)TagCategory.tcConfig, pps.Category);
            Assert.Equal((byte)TagTypes.Discrete, pps.TagType);
            Assert.Equal((uint)ARM1TagCategories.SettGR, tags.Single(t => t.ID == "SettingsGroups.[ActiveSettingsGroup]").Category);
            Assert.Equal(new[] { "OUTPUTBUFFER", "OUTPUTOFFSET", "SWFLAG", "IGRESETVALUE", "DIGINPUTSREADValue", "DIGINPUTWORKED", "DIGINPUTALLWORKED" },
                tags.Skip(tags.Count - 7).Select(t => t.ID).ToArray());
        }

        /// <summary>
        /// A tag counts as edited when its number moves by more than 0.0001; a group tag compares
        /// as text and an empty group value is never saved over the last one.
        /// </summary>
        [Fact]
        public void TagIsChangedPastTheToleranceAndGroupTagsKeepTheirLastValue()
        {
            var real = new TermTagInfo<object>("Analogue.[Ua].Value", 0, 1.0) { TagType = (byte)TagTypes.REAL };
            real.Value = 1.00005;
            Assert.False(real.IsChanged());
            real.Value = 1.001;
            Assert.True(real.IsChanged());
            real.Restore();
            Assert.Equal(1.0, real.Value);

            var group = new TermTagInfo<object>("Group", 0, "1.0") { TagType = (byte)Melrevio.Common.Types.TagsTypes.Group };
            group.Value = "1";
            Assert.True(group.IsChanged());
            group.Value = "";
            group.Save();
            group.Restore();
            Assert.Equal("1.0", group.Value);
        }

        /// <summary>
        /// Protect input tags (Count/PhaseFlag/Names) are built from the real vector behind a
        /// binding: a virtual vector leads to its real source, and the phase flag follows the
        /// real chain's phase group.
        /// </summary>
        [Fact]
        public void ProtectInputTagsFollowTheRealVectorAndItsPhaseGroup()
        {
            var config = new CZGConfig();
            var chain = new CZGRealChain(config.ChainList, "Ua A");
            var real = new CZGRealVector(config.VectorList, "Ua") { SourceChain = chain };
            var virt = new CZGVirtualVector(config.VectorList, "Uv") { SourceVector = real };

            Assert.Same(real, virt.GetRealVector());
            Assert.Null(new CZGVirtualVector(config.VectorList, "none").GetRealVector());
            Assert.False(virt.IsPhaseVector());

            chain.PhaseGroup = 1;
            Assert.True(virt.IsPhaseVector());
        }
    }
}
