/*
 * Writes every frequency group except the zero group as one ETAL element keyed by its list index.
 * Each element holds the name in parameter 0, the fixed value "r" in parameters 1 to 4, the base
 * channel count in 5, and then one pair of parameters per base channel starting at 6. The
 * frequency group load algorithm reads this pair layout back and accepts whichever slot is
 * positive.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Represent algorithm to frequency group list saving to ETAL.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Frequncy", Justification = "Имя класса сохранено с совместимостью старых алгоритмов.")]
    internal class CZGFrequncyGroupListSaveAlgorithm : CzgComponentSaveAlgorithm<CZGFrequencyGroupList>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CZGFrequencyGroupList czgComponent)
        {
            IETALWriter saver = componentWriter.DocumentWriter;
            String componentName = componentWriter.SectionName;
            CZGFrequencyGroupList freqGroupList = czgComponent;
            // Starting at 1 leaves out the zero group, and the load starts from key "1" to match.
            for (int i = 1; i < freqGroupList.Count; i++)
            {
                CZGFrequencyGroup freqGroup = freqGroupList[i];
                String key = i.ToString(ETALFormatInfo.NumberFormat);

                saver.WriteElementParameter(componentName, key, 0, freqGroup.Name);
                saver.WriteElementParameter(componentName, key, 1, "r");
                saver.WriteElementParameter(componentName, key, 2, "r");
                saver.WriteElementParameter(componentName, key, 3, "r");
                saver.WriteElementParameter(componentName, key, 4, "r");

                saver.WriteElementParameter(componentName, key, 5, freqGroup.BaseChannelList.Count);
                for (int j = 0; j < freqGroup.BaseChannelList.Count; j++)
                {
                    CZGRealChain baseChain = freqGroup.BaseChannelList[j];
                    // Each base channel takes two parameters, so channel j = 1 uses parameters 8
                    // and 9.
                    int firstPar = 6 + (j << 1);
                    // A channel on ADC block 1 puts its 1-based chain index in the first slot and
                    // 0 in the second; a channel on any other block uses the reverse order, so the
                    // other slot is always 0.
                    if (baseChain.ADCBlock == 1)
                    {
                        saver.WriteElementParameter(componentName, key, firstPar, baseChain.Index + 1);
                        saver.WriteElementParameter(componentName, key, firstPar + 1, 0);
                    }
                    else
                    {
                        saver.WriteElementParameter(componentName, key, firstPar, 0);
                        saver.WriteElementParameter(componentName, key, firstPar + 1, baseChain.Index + 1);
                    }
                }
            }
        }
    }
}
