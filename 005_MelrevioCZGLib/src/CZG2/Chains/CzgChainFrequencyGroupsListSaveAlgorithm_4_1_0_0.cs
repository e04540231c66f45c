/*
 * Writes each frequency group as one element row: its name, four fixed placeholder values, the
 * base channel count at position 5, and then one reference per base channel.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Chains
{
    internal class CzgChainFrequencyGroupsListSaveAlgorithm_4_1_0_0 : CzgElementListComponentSaveAlgorithm<CzgChainFrequencyGroupsList2, CzgChainFrequencyGroup2>
    {
        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);

            // Only the name column is left-aligned; all other columns keep the base alignment.
            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
        }

        protected override void SaveElementData(IETALElementWriter elementWriter, CzgChainFrequencyGroup2 element)
        {
            elementWriter.WriteParameter(0, element.Name);
            elementWriter.WriteParameter(1, "r");
            elementWriter.WriteParameter(2, "r");
            elementWriter.WriteParameter(3, "r");
            elementWriter.WriteParameter(4, "r");

            elementWriter.WriteParameter(5, element.BaseChannels.Count);

            int parameterIndex = 6;

            // Each reference is the chain's Index plus one, so a stored 0 never names a chain and
            // the loader can skip it.
            foreach (CzgRealChain2 czgChainPhase in element.BaseChannels)
                elementWriter.WriteParameter(parameterIndex++, czgChainPhase.Index + 1);
        }
    }
}
