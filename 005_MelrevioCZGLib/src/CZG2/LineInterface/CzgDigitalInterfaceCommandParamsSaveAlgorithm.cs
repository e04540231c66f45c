/*
 * Writes the per-part command-set parameters of one line interface into the element numbered
 * LineInterface + 1, eight consecutive parameters per part. The load algorithm reads this same
 * layout back. The loop runs once per part signal of the line-interface block and takes the entry
 * at the same position from each of the eight parameter collections.
 */
using Melrevio.Archiver;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    class CzgDigitalInterfaceCommandParamsSaveAlgorithm : CzgComponentSaveAlgorithm<LineInterfaceCommandSetParams>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, LineInterfaceCommandSetParams czgComponent)
        {
            var czgSaver = componentWriter.DocumentWriter;
            var componentName = czgComponent.ComponentName;
            // The element key is 1-based so that it matches the section number the load algorithm
            // computes.
            var elementIndex = czgComponent.LineInterface + 1;
            var parameterIndex = 0;

            for (int i = 0; i < czgComponent.Owner.BlockList.LineInterfaceBlock.PartSignalCount; i++)
            {
                czgSaver.WriteElementParameter(componentName, elementIndex, parameterIndex, czgComponent.EnableCmdTransm_Param[i].Value);
                czgSaver.WriteElementParameter(componentName, elementIndex, parameterIndex + 1, czgComponent.EnableCmdRec_Param[i].Value);
                czgSaver.WriteElementParameter(componentName, elementIndex, parameterIndex + 2, czgComponent.TransmAddr_Param[i].Value);
                czgSaver.WriteElementParameter(componentName, elementIndex, parameterIndex + 3, czgComponent.RecAddr_Param[i].Value);
                czgSaver.WriteElementParameter(componentName, elementIndex, parameterIndex + 4, czgComponent.CmdCount_Param[i].Value);
                czgSaver.WriteElementParameter(componentName, elementIndex, parameterIndex + 5, czgComponent.CmdReserv_Param[i].Value);
                czgSaver.WriteElementParameter(componentName, elementIndex, parameterIndex + 6, czgComponent.TransAddrReserv_Param[i].Value);
                czgSaver.WriteElementParameter(componentName, elementIndex, parameterIndex + 7, czgComponent.RecAddrReserv_Param[i].Value);
                // Part i starts at parameter 8 × i, so the third part (i = 2) fills parameters 16
                // to 23.
                parameterIndex = parameterIndex + 8;
            }

           
        }
    }
}
