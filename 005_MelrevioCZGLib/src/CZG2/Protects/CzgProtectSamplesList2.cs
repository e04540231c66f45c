/*
 * Manages the sample list of a protect. It starts with one sample per LZG template sample. The
 * list can be replaced from a list of values, compared with such a list, or reset to evenly spaced
 * default positions. The reset and DefaultSamplesCount share the same version and
 * working-frequency test, so they apply together or not at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectSamplesList2 : CzgProtectChildElementsContainer<CzgProtectSample2>
    {
        public CzgProtectSamplesList2(CzgProtect2 owner) : base(owner)
        {
            foreach (var protectVector in Owner.LzgProtect.Samples)
            {
                Add(new CzgProtectSample2(protectVector));
            }
        }

        public void FillSamples(IEnumerable<int> samples)
        {
            Clear();
            foreach (int value in samples)
            {
                // Each filled sample gets bounds from 0 to the working frequency's CountSamples,
                // reached through the owner chain three levels up.
                Add(new CzgProtectSample2(new LzgProtectSample2()
                    {
                        DefaultValue = value,
                        MinValue = 0, 
                        MaxValue = Owner.Owner.Owner.WorkingFrequency.CountSamples
                    })
                );
            }
        }

        public bool IsSamplesEqual(IEnumerable<int> samples)
        {
            // Materialises the sequence once so it is not enumerated twice.
            int[] samplesArray = samples as int[] ?? samples.ToArray();

            if (Count != samplesArray.Length) return false;

            // Compares position by position against each sample's LzgSample.DefaultValue, not its
            // current Value, so edits made through Value do not change the result.
            return !samplesArray.Where((t, index) => t != this[index].LzgSample.DefaultValue).Any();
        }

        public void InitializeDefaultSamples()
        {
            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(this);

            // Prefers the LZG config's version reached through the owner chain, and falls back to
            // the CZG config's LzgVersion when any link is null.
            CZGVersion lzgVersion = Owner.Owner == null
                                        || Owner.Owner.Owner == null
                                        || Owner.Owner.Owner.LZGConfig == null
                                            ? config.LzgVersion
                                            : Owner.Owner.Owner.LZGConfig.LZGVersion;

            int workingFrequency = config.WorkingFrequency.Index;
            if ((config.CzgVersion >= (CZGVersion)"4.4.0.1" || lzgVersion >= (CZGVersion)"4.0.3.1")
                && workingFrequency < Owner.LzgProtect.Samples.Count)
            {
                Clear();
                LzgProtectSample2 sample = Owner.LzgProtect.Samples[workingFrequency];
                // The frequency's template MinValue is both the sample count and the divisor, so
                // it must be non-zero; integer division spaces the positions, e.g. CountSamples 80
                // and MinValue 4 give step 20 and samples 0, 20, 40, 60.
                int step = config.WorkingFrequency.CountSamples / sample.MinValue;
                for (int i = 0; i < sample.MinValue; i++)
                {
                    Add(new CzgProtectSample2(new LzgProtectSample2()
                        {
                            DefaultValue = step * i,
                            MinValue = sample.MinValue, 
                            MaxValue = sample.MaxValue
                        })
                    );
                }
            }
        }

        public int DefaultSamplesCount()
        {
            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(this);

            CZGVersion lzgVersion = Owner.Owner == null
                                        || Owner.Owner.Owner == null
                                        || Owner.Owner.Owner.LZGConfig == null
                                            ? config.LzgVersion
                                            : Owner.Owner.Owner.LZGConfig.LZGVersion;

            int workingFrequency = config.WorkingFrequency.Index;
            if ((config.CzgVersion >= (CZGVersion)"4.4.0.1" || lzgVersion >= (CZGVersion)"4.0.3.1")
                && workingFrequency < Owner.LzgProtect.Samples.Count)
            {
                LzgProtectSample2 sample = Owner.LzgProtect.Samples[workingFrequency];
                return sample.MinValue;
            }

            // -1 means no default count applies, matching the cases where InitializeDefaultSamples
            // leaves the list untouched.
            return -1;
        }
    }
}
