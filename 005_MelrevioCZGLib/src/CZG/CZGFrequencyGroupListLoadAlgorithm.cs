/*
 * Reads the frequency group section of an ETAL source back into a frequency group list in two
 * passes. The first pass adds one group per saved element, named from parameter 0. The second pass
 * fills each group's base channels from parameter 5 onward. Groups are appended after whatever the
 * list already holds; starting from just the zero group, saved key N lands at list index N, which
 * the second pass relies on. Base channels are looked up in the owner's chain list, and
 * AcceptChanges runs once both passes are done.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGLib.CZG
{
    internal class CZGFrequencyGroupListLoadAlgorithm : CzgComponentLoadAlgorithm<CZGFrequencyGroupList>
    {
        protected override void LoadComponentData(IETALReader czgLoader, String componentName, CZGFrequencyGroupList component)
        {
            CZGFrequencyGroupList freqGroupList = component;
            int freqGroupCount = czgLoader.GetElementsCount(componentName);
            // Keys start at "1" because the save algorithm writes only groups from index 1 on; the
            // zero group is never read from the file.
            for (int freqGroupNum = 1; freqGroupNum <= freqGroupCount; freqGroupNum++)
            {
                String key = freqGroupNum.ToString(ETALFormatInfo.NumberFormat);
                // A missing name falls back to an empty string; Add throws ArgumentException when
                // the owner's free vector memory is below DSPMemorySize, which stops the whole
                // load.
                string freqGroupName = czgLoader.ReadElementParameterAsString(componentName, key, 0, String.Empty);
                freqGroupList.Add(freqGroupName);
            }

            LoadBaseChannels(czgLoader, componentName, freqGroupList);

            freqGroupList.AcceptChanges();
        }

        public virtual void LoadBaseChannels(IETALReader czgLoader, String componentName, CZGFrequencyGroupList freqGroupList)
        {
            int freqGroupCount = czgLoader.GetElementsCount(componentName);
            for (int freqGroupNum = 1; freqGroupNum <= freqGroupCount; freqGroupNum++)
            {
                // Assumes group number freqGroupNum sits at list index freqGroupNum, as the first
                // pass arranged it.
                CZGFrequencyGroup freqGroup = freqGroupList[freqGroupNum];
                String key = freqGroupNum.ToString(ETALFormatInfo.NumberFormat);

                var baseChannels = new List<CZGRealChain>();
                // Parameter 5 holds the number of base channel pairs, and each pair takes two
                // parameters from 6 on, so for baseCounter 2 the pair is at 6 + 4 = 10 and 11.
                int baseParameterCount = czgLoader.ReadElementParameterAsInt(componentName, key, 5, 0);
                int lastADCBlock = -1;
                for (int baseCounter = 0; baseCounter < baseParameterCount; baseCounter++)
                {
                    CZGRealChain baseChannel = null;
                    int firstParIndex = 6 + (baseCounter << 1);
                    int zaChainNumber = czgLoader.ReadElementParameterAsInt(componentName, key, firstParIndex, 0);
                    int izmZaChainNumber = czgLoader.ReadElementParameterAsInt(componentName, key, firstParIndex + 1, 0);
                    // The first slot wins when positive; both slots hold 1-based chain numbers, 0
                    // meaning empty, and a chain that is not a CZGRealChain resolves to null and
                    // is skipped.
                    if (zaChainNumber > 0)
                        baseChannel = freqGroupList.Owner.ChainList[zaChainNumber - 1] as CZGRealChain;
                    else if (izmZaChainNumber > 0)
                        baseChannel = freqGroupList.Owner.ChainList[izmZaChainNumber - 1] as CZGRealChain;

                    if (baseChannel != null)
                    {
                        // The first resolved channel fixes the ADC block; later channels on
                        // another block are dropped, so blocks 1, 2, 1 keep the first and third
                        // channels.
                        if (lastADCBlock == -1) lastADCBlock = baseChannel.ADCBlock;
                        if (baseChannel.ADCBlock == lastADCBlock) baseChannels.Add(baseChannel);
                    }
                }

                // Channels go straight into BaseChannelList here, without the FrequencyGroup check
                // that SetBase applies.
                freqGroup.BaseChannelList.AddRange(baseChannels.ToArray());
            }
        }
    }
}
