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
            var c1 = new CZGRealChain(chains, "Ia") {ADCBlock = 2, PreciseADCChannel = 1};
            var c2 = new CZGRealChain(chains, "Ib") {ADCBlock = 1, PreciseADCChannel = 4};
            var c3 = new CZGRealChain(chains, "Ic") {ADCBlock = 1, PreciseADCChannel = 2};
            var list = new List<CZGChain> {c1, c2, c3};

            list.Sort(new ChainsComparerByADCChannel());

            Assert.Equal(new[] {"Ic", "Ib", "Ia"}, list.Select(c => c.Name).ToArray());
        }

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
            var rights = new RightList(new[]
            {
                new RightsRecord(1, "Measures", 10, "", "", 0),
                new RightsRecord(2, "Settings", 20, "", "", 0)
            });
            var accesses = new AccessRightsList(new[]
            {
                new AccessRightsRecord(7, 1, 5, true),
                new AccessRightsRecord(8, 2, 5, false),
                new AccessRightsRecord(9, 1, 6, true),
                new AccessRightsRecord(10, 3, 5, true)
            });

            var shown = accesses.GetAccessRightsByUserGroupIDForRightGroup(5, 10, rights);

            Assert.Equal(new[] {7}, shown.Select(a => a.ID).ToArray());
            Assert.Equal(new[] {7, 8, 10}, accesses.GetAccessRightsByGroupID(5).Select(a => a.ID).ToArray());
        }
    }
}
