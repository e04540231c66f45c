/*
 * Brings a terminal's Ethernet port settings up to the number of device interfaces whose names
 * start with "Ethernet". It also adds programmable values to the components that must reach a
 * given state before this load runs.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_5_0_0_0 : CzgSoftSettingsLoadAlgorithm_4_5_1_4
    {
        /// <summary>
        /// No parameters are read from the loader here; the new ports are only created with their
        /// default settings.
        /// </summary>
        protected override void LoadTcpIpSettings(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            var czg = czgComponent.Owner;
            
            // The difference can be zero or negative, and then the loop adds nothing and no ports
            // are removed; three matching interfaces and one existing port give two new ports.
            var numberOfTcpIpToAdd = czg.InterfaceList.EthernetInterfaces.Count(i=>i.Name.StartsWith("Ethernet")) - czgComponent.TerminalNetworkSettings.EthernetPorts.Count;

            for (int i = 0; i < numberOfTcpIpToAdd; i++)
                czgComponent.TerminalNetworkSettings.EthernetPorts.Add(new CzgTerminalTcpIpSettings(czgComponent.TerminalNetworkSettings));
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, CzgComponentLoadAlgorithmBase<CzgSoftSettings2, CzgConfig2>.IRequiredComponentForLoadAccepter @required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, @required);
            // Programmable values only need to have reached the Start state, not be fully loaded.
            @required.ComponentWithState(czgConfig.ProgrammableValues, CzgComponentLoadState.Start);
        }
    }
}
