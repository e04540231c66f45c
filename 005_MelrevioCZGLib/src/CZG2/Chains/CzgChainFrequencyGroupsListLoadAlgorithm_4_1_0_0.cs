/*
 * Reads the stored frequency groups. CreateElements first adds one empty group per stored element.
 * LoadElementData then fills in each group's name and base channels, looking the channels up among
 * the real chains of the configuration's chain list, so that list must already be loaded.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Chains
{
    internal class CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0 : CzgElementListComponentLoadAlgorithm2<CzgChainFrequencyGroupsList2, CzgChainFrequencyGroup2>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgChainFrequencyGroupsList2 component)
        {
            int count = componentReader.GetElementsCount();

            for (int i = 0; i < count; i++)
                component.Add();
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgChainFrequencyGroup2 element)
        {
            element.Name = elementReader.ParameterAsString(0, string.Empty);

            // Cleared first, so loading replaces any base channels the group already holds.
            element.ClearBaseChannels();

            int count = elementReader.ParameterAsInt(5, 0);
            int parameterIndex = 6;

            var chains = element.Owner.Owner.ChainList.OfType<CzgRealChain2>().ToList();


            for (int i = 0; i < count; i++)
            {
                // Stored values are 1-based and 0 means no channel. Example: count 2 with
                // parameters 6=3 and 7=0 adds the third real chain and skips the second entry.
                // AddBaseChannel throws if that chain belongs to another frequency group.
                int baseChanelIndex = elementReader.ParameterAsInt(parameterIndex, 0) - 1;

                if ((baseChanelIndex < -1) || (baseChanelIndex >= chains.Count))
                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 0, Resources.CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0_LoadElementData_В_конфигурации_не_найдена_указанная_реальная_цепь_);

                if (baseChanelIndex != -1)
                {
                    element.AddBaseChannel(chains[baseChanelIndex]);
                }

                parameterIndex++;
            }
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            // Requires the chain list in the loaded state, because base channels are looked up in
            // it.
            required.ComponentWithState(czgConfig.ChainList, CzgComponentLoadState.Loaded);
        }
    }
}
