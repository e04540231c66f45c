using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary> 025 ARMLib: the OPC tags that TermTagManager builds from a terminal's configuration. </summary>
    public class ARMLibTagTests
    {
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
