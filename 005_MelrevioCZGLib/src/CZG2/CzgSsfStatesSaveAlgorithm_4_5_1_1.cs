/*
 * Adds a seventh parameter to each saved SSF state signal that links it to a slow logic input. The
 * link is found through the matrix IMOS that carries the state.
 */
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;
using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSsfStatesSaveAlgorithm_4_5_1_1 : CzgSsfStatesSaveAlgorithm_4_5_0_5
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSSFStateSignal element)
        {
            base.SaveElementData(elementWriter, element);

            var componentWriter = elementWriter.DocumentWriter;
            var componentName = elementWriter.SectionName;
            var rootKey = elementWriter.ElementKey;

            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(element);
            // Matches by reference: the IMOS found is the one whose discrete signal is an SSF
            // discrete signal wrapping this exact element.
            CzgImos2 imosSsfStateMappedTo = config != null ? config.Matrix.ImosList.FirstOrDefault(x => (x.DiscreteSignal as CzgSSFDiscreteSignal)?.Signal == element) : null;
            CzgSlowLogicInputItem slowLogicInput = config != null ? config.SlowLogicInputs.FirstOrDefault(x => x.Imos == imosSsfStateMappedTo) : null;
            // Position 6 holds the slow logic input's Index plus one. It is 0 when the owner
            // config is missing, no IMOS carries the state, or no slow logic input uses that IMOS.
            if (imosSsfStateMappedTo != null && slowLogicInput != null) 
                componentWriter.WriteElementParameter(componentName, rootKey, 6, slowLogicInput.Index +1);
            else 
                componentWriter.WriteElementParameter(componentName, rootKey, 6, 0);
        }
    }
}
