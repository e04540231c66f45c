/*
 * Adds parameter 3 to the saved interface fields: the protocol's index plus one, or 0 when no
 * protocol is set, which the matching load algorithm decodes back.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgInterfacesSaveAlgorithm_4_1_0_0 : CZGInterfaceListSaveAlgorithm
    {
        protected override void SaveInterface(IETALElementWriter elementWriter, CZGInterface interf)
        {
            base.SaveInterface(elementWriter, interf);

            elementWriter.WriteParameter(3, interf.ProgramProtocol != null ? interf.ProgramProtocol.Index + 1 : 0);
        }
    }
}
