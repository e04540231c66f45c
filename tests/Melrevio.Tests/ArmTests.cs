using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMForms;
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
            var c1 = new CZGRealChain(chains, "Ia") {ADCBlock = 2, PreciseADCChannel = 1};
            var c2 = new CZGRealChain(chains, "Ib") {ADCBlock = 1, PreciseADCChannel = 4};
            var c3 = new CZGRealChain(chains, "Ic") {ADCBlock = 1, PreciseADCChannel = 2};
            var list = new List<CZGChain> {c1, c2, c3};

            list.Sort(new ChainsComparerByADCChannel());

            Assert.Equal(new[] {"Ic", "Ib", "Ia"}, list.Select(c => c.Name).ToArray());
        }
    }
}
