/*
 * Reads the per-part command-set parameters of one line interface from a configuration section
 * into a LineInterfaceCommandSetParams component, using the same layout the save algorithm writes.
 * Each part takes eight consecutive parameters of a single element. Values missing from the file
 * fall back to false or 0.
 */
using Melrevio.Archiver;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    class CzgDigitalInterfaceCommandParamsLoadAlgorithm : CzgComponentLoadAlgorithm2<LineInterfaceCommandSetParams>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, LineInterfaceCommandSetParams czgComponent)
        {
            // Nothing is loaded when the section is absent or the configuration has no
            // line-interface block. In both cases the component keeps the values it already had.
            if (!czgLoader.SectionExists(sectionName))
                return;

            if (czgComponent.Owner.BlockList.LineInterfaceBlock == null)
                return;

            var parameterIndex = 0;

            // Element numbers in the file are 1-based, so line interface 0 reads element 1 and
            // line interface 1 reads element 2.
            var sectionNumber = czgComponent.LineInterface + 1;

            for (var i = 0; i < czgComponent.Owner.UpaskInterfaceSettings.MaxPartCount; i++)
            {
                czgComponent.SetCzgParameterValue(czgComponent.EnableCmdTransm_Param[i],
                    czgLoader.ReadElementParameterAsBool(sectionName, sectionNumber, parameterIndex, false));

                czgComponent.SetCzgParameterValue(czgComponent.EnableCmdRec_Param[i],
                    czgLoader.ReadElementParameterAsBool(sectionName, sectionNumber, parameterIndex + 1, false));

                czgComponent.SetCzgParameterValue(czgComponent.TransmAddr_Param[i],
                    czgLoader.ReadElementParameterAsInt(sectionName, sectionNumber, parameterIndex + 2, 0));

                czgComponent.SetCzgParameterValue(czgComponent.RecAddr_Param[i],
                    czgLoader.ReadElementParameterAsInt(sectionName, sectionNumber, parameterIndex + 3, 0));

                czgComponent.SetCzgParameterValue(czgComponent.CmdCount_Param[i],
                    czgLoader.ReadElementParameterAsInt(sectionName, sectionNumber, parameterIndex + 4, 0));

                czgComponent.SetCzgParameterValue(czgComponent.CmdReserv_Param[i],
                    czgLoader.ReadElementParameterAsInt(sectionName, sectionNumber, parameterIndex + 5, 0));

                czgComponent.SetCzgParameterValue(czgComponent.TransAddrReserv_Param[i],
                    czgLoader.ReadElementParameterAsInt(sectionName, sectionNumber, parameterIndex + 6, 0));

                czgComponent.SetCzgParameterValue(czgComponent.RecAddrReserv_Param[i],
                    czgLoader.ReadElementParameterAsInt(sectionName, sectionNumber, parameterIndex + 7, 0));

                // Move to the next part's block of eight parameters; part 2, for example, reads
                // parameters 16 through 23.
                parameterIndex += 8;}
        }
    }
}
