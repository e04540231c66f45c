using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgServiceSignalsAssignmentSaveAlgorithm_4_5_1_1 : CzgServiceSignalsAssignmentSaveAlgorithm
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, ServiceSignalsAssignment czgComponent)
        {
            var documentSaver = componentWriter.DocumentWriter;
            var sectionName = componentWriter.SectionName;

            for (int i = 0; i < czgComponent.SignalBlocks_Param.Count; ++i)
            {
                var signalBlock = czgComponent.SignalBlocks_Param[i].Value;
                var signalImos = czgComponent.SignalImoses_Param[i].Value;

                documentSaver.WriteElementParameter(sectionName, i + 1, 0, signalBlock?.Index + 1 ?? 0);
                documentSaver.WriteElementParameter(sectionName, i + 1, 1, czgComponent.SignalBlockBitIndexes_Param[i].Value + 1);
                // With no block, this overwrites the circuit index in parameter 1 with the
                // one-based Imos index, or 0 for none.
                if (signalBlock == null)
                    documentSaver.WriteElementParameter(sectionName, i + 1, 1, signalImos?.Index + 1 ?? 0);
            }
        }
    }
}
