/*
 * Pairs an interface with a block name so a list can show one label; for example, interface "eth0"
 * and block "B1" give "eth0 | B1".
 */
using Melrevio.CZGLib.CZG;

namespace Arm4.ViewModel.NetworkDiagnostics
{
    class EthernetTypesInterfaceModel
    {
        private string _blockName;

        public CZGInterface CZGInterface;

        public EthernetTypesInterfaceModel(CZGInterface czgInterface, string blockName)
        {
            _blockName = blockName;
            CZGInterface = czgInterface;
        }

        public string Name => CZGInterface.Name + " | " + _blockName;
    }
}
