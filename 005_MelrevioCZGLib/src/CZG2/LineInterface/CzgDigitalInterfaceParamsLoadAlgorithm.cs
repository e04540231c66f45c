/*
 * Reads one line interface's eleven settings from a shared section into a LineInterfaceParams,
 * each from its own position within the element numbered after the interface. It is the inverse of
 * CzgDigitalInterfaceParamsSaveAlgorithm, which writes the same positions with the same DataBytes
 * offset.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    class CzgDigitalInterfaceParamsLoadAlgorithm : CzgComponentLoadAlgorithm2<LineInterfaceParams>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, LineInterfaceParams czgComponent)
        {
            // With no section or no line interface block, the component keeps the values it
            // already holds, such as the constructor defaults.
            if (!czgLoader.SectionExists(sectionName) || czgComponent.Owner.BlockList.LineInterfaceBlock == null)
            {
                return;
            }

            // Element numbers are one-based, so interface 0 is element 1.
            int partIndex = czgComponent.LineInterface + 1;
            // Assigning EnableLineInterface and TypeLineInterface raises their change events,
            // whose handlers act only when the owner's ConfigState is Work.
            czgComponent.EnableLineInterface = czgLoader.ReadElementParameterAsBool(sectionName, partIndex, 0, false);
            czgComponent.TypeLineInterface = (LineInterfaceData.TypeLineInterface)czgLoader.ReadElementParameterAsInt(sectionName, partIndex, 1, 0);
            czgComponent.SyncLineInterface = czgLoader.ReadElementParameterAsInt(sectionName, partIndex, 2, 0);
            czgComponent.EnableLoopbackTest = czgLoader.ReadElementParameterAsBool(sectionName, partIndex, 3, false);
            czgComponent.TimeThresHold = czgLoader.ReadElementParameterAsInt(sectionName, partIndex, 4, 10);
            czgComponent.Speed = czgLoader.ReadElementParameterAsInt(sectionName, partIndex, 5, 0);
            // The file stores the count minus 5, so a stored 3, also the fallback, loads as 8 data
            // bytes.
            czgComponent.DataBytes = czgLoader.ReadElementParameterAsInt(sectionName, partIndex, 6, 3) + 5;
            czgComponent.ControlParity = czgLoader.ReadElementParameterAsInt(sectionName, partIndex, 7, 0);
            czgComponent.TypeInterface = czgLoader.ReadElementParameterAsInt(sectionName, partIndex, 8, 0);
            czgComponent.TransferDurationAllCommand = czgLoader.ReadElementParameterAsInt(sectionName, partIndex, 9, 3);
            czgComponent.ByteShift = czgLoader.ReadElementParameterAsBool(sectionName, partIndex, 10, false);
        }
    }
}
