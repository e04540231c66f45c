/*
 * After the base class reads the common interface fields, reads parameter 3 as a 1-based position
 * in the LZG2 program protocol list and links the interface to that protocol. A stored 0, or a
 * missing value (which defaults to 0), leaves ProgramProtocol null.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Blocks;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgInterfacesLoadAlgorithm_4_1_0_0 : CZGInterfaceListLoadAlgorithm 
    {
        protected override void LoadInterface(IETALReader czgLoader, string componentName, string elementKey, CZGInterface interf)
        {
            base.LoadInterface(czgLoader, componentName, elementKey, interf);

            // The cast requires the interface's LZG configuration to be an LzgConfig2.
            LzgProgramProtocolsList programProtocols = ((LzgConfig2)interf.Owner.Owner.LZGConfig).ProgramProtocols;

            // The default of 0 becomes -1 after the shift, which selects no protocol.
            int programProtocolNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 3, 0) - 1;
            interf.ProgramProtocol = programProtocolNumber >= 0 ? programProtocols[programProtocolNumber] : null;
        }
    }
}
