using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksSaveAlgorithm_4_5_0_1 : CzgBlocksSaveAlgorithm_4_4_0_0
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgBlock2 element)
        {
            base.SaveElementData(elementWriter, element);
            IETALWriter etalSaver = elementWriter.DocumentWriter;

            var virtualAnalogBlock = element as CzgVirtualAnalogInputBlock;
            if (virtualAnalogBlock != null)
            {
                string sectionName = virtualAnalogBlock.Name;
                etalSaver.NewComponentPart(sectionName, "VAnalogInputsBlock");
                etalSaver.SetComponentType(sectionName, "BlockBits2");
                SaveVirtualAnalogInputs(etalSaver, sectionName, virtualAnalogBlock);
            }
        }

        /// <summary>
        /// Inputs are written in list order but keyed by Index, so element numbers follow each
        /// input's Index rather than its position.
        /// </summary>
        protected virtual void SaveVirtualAnalogInputs(IETALWriter etalSaver, string sectionName, CzgVirtualAnalogInputBlock block)
        {
            foreach (var input in block.Inputs)
            {
                // Each input's element key is Index + 1. The slots hold the Ru and En names, the
                // input type as an integer, Max and CoeffSi, with "r" in slots 3 and 5.
                etalSaver.WriteElementParameter(sectionName, input.Index + 1, 0, input.Name_Param.Ru);
                etalSaver.WriteElementParameter(sectionName, input.Index + 1, 1, input.Name_Param.En);
                etalSaver.WriteElementParameter(sectionName, input.Index + 1, 2, (int)input.InputType);
                etalSaver.WriteElementParameter(sectionName, input.Index + 1, 3, "r");
                etalSaver.WriteElementParameter(sectionName, input.Index + 1, 4, input.Max);
                etalSaver.WriteElementParameter(sectionName, input.Index + 1, 5, "r");
                etalSaver.WriteElementParameter(sectionName, input.Index + 1, 6, input.CoeffSi);
            }
        }
    }
}
