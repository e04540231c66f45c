/*
 * Finds where protection signals fire in a recording and gathers the electrical state around each
 * of those moments. Each digital channel is matched by name to an IMOS of the configuration. The
 * channel is then scanned for its first 0-to-1 rise. The rise's sample index is turned into a time
 * through the sample rate of its segment. When a piece of equipment is tied to that IMOS, phasors
 * are taken from that equipment's voltage and current chains at two samples, one before and one
 * after the rise. Nothing here alters _cfgLayout or _config2.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.Comtrade.DataModels.Hdr
{
    public partial class HdrDataSource
    {
        /// <summary>
        /// One trigger info per discrete channel of the recording that rises from 0 to 1 and names an
        /// IMOS of the configuration: its time, the equipment whose reclose numbers hold the IMOS, and
        /// the phasors of that equipment's chains 80 ms before and 10 ms after the rise.
        /// </summary>
        private ImosInfo[] GetTriggerInfos()
        {
            var result = new List<ImosInfo>();
            // A recording without digital channels yields an empty array, never null.
            if (_cfgLayout.DigitalChannels == null) return result.ToArray();
            foreach (var channel in _cfgLayout.DigitalChannels)
            {
                // Both names pass through ToAnalogChannelName before they are compared, and the
                // first matching IMOS wins.
                var imos = _config2.Matrix.ImosList.FirstOrDefault(i => global::Comtrade.Extensions.ToAnalogChannelName(i.Name) == global::Comtrade.Extensions.ToAnalogChannelName(channel.ChId));
                if (imos == null || channel.DValues == null) continue;
                // Range(1, Count-1) yields indices 1..Count-1, so i-1 is always valid. Max(0, …)
                // turns a channel of zero or one sample into an empty range. FirstOrDefault
                // returns 0 when no rise exists, and 0 can never be a rise, so 0 means none.
                // Example: values 0,0,1,1 give index 2. A channel already at 1 from sample 0 that
                // never falls and rises again is skipped.
                int index = Enumerable.Range(1, System.Math.Max(0, channel.DValues.Count - 1)).FirstOrDefault(i => channel.DValues[i] == true && channel.DValues[i - 1] != true);
                if (index == 0) continue;

                var rate = SampleRateAt(index);
                decimal samplesPerSecond = rate != null ? (decimal)rate.Samp : 0;
                // The index is divided by the rate of the segment holding it. At 1000 samples/s,
                // index 2000 gives 2 s. When no rate is found, the time is 0 and phasors are
                // skipped.
                decimal fromStart = samplesPerSecond > 0 ? index / samplesPerSecond : 0;
                var info = new ImosInfo
                {
                    TriggerImos = imos,
                    TriggerCondition = imos.Name,
                    TimeFromStart = fromStart,
                    ImosTriggerDt = _cfgLayout.StartPoint.AddSeconds(fromStart),
                    ElectricalEquipment = _config2.EquipmentList?.FirstOrDefault(e => e.IsImosNumberConfiguredToApv(imos.Index))
                };

                var equipment = info.ElectricalEquipment;
                if (equipment != null && samplesPerSecond > 0)
                {
                    int last = channel.DValues.Count - 1;
                    // The window is clamped to the recording. If PreFaultTime were 0.08 at 1000
                    // samples/s, index 2000 would give 2000-80 = 1920, while index 50 would give
                    // 0. The cast truncates fractional samples.
                    var preFault = new Sample { Index = System.Math.Max(0, index - (int)(PreFaultTime * samplesPerSecond)) };
                    var fault = new Sample { Index = System.Math.Min(last, index + (int)(TriggerAnalyzedTime * samplesPerSecond)) };
                    // Each end of the window looks up its own rate, since the window may reach
                    // into another sampling segment.
                    var preRate = SampleRateAt(preFault.Index);
                    var faultRate = SampleRateAt(fault.Index);
                    string units = null;
                    // The same units and extremes objects go to both three-phase calls. The
                    // zero-sequence calls take neither, and this method reads neither afterwards.
                    var extremes = new List<double>();
                    Get3Phasors(equipment.ThreePhaseVoltageChain, preFault, fault, preRate, faultRate, info.PreFailurePhasors, info.FailurePhasors,
                        info.PreFailureSymmetricalComponents, info.FailureSymmetricalComponents, global::Comtrade.PhasorType.Voltage, ref units, extremes);
                    Get3Phasors(equipment.ThreePhaseCurrentChain, preFault, fault, preRate, faultRate, info.PreFailurePhasors, info.FailurePhasors,
                        info.PreFailureSymmetricalComponents, info.FailureSymmetricalComponents, global::Comtrade.PhasorType.Current, ref units, extremes);
                    GetSinglePhasors(equipment.ZeroVoltageChain, preFault, fault, preRate, faultRate, info.PreFailurePhasors, info.FailurePhasors, global::Comtrade.PhasorType.Voltage);
                    GetSinglePhasors(equipment.ZeroCurrentChain, preFault, fault, preRate, faultRate, info.PreFailurePhasors, info.FailurePhasors, global::Comtrade.PhasorType.Current);
                }
                // Exactly one entry per channel with a matched IMOS and a rise, with or without
                // phasors.
                result.Add(info);
            }
            return result.ToArray();
        }

        /// <summary>The sample rate whose range holds the sample (0-based index), or null.</summary>
        private global::Comtrade.SampleRate SampleRateAt(int index)
        {
            // Takes the first rate whose EndSamp exceeds the index, which relies on the rates
            // being listed in ascending order. With EndSamp 1000 then 5000, index 999 maps to the
            // first and 1000 to the second. Past the last EndSamp, or with no sampling data, the
            // result is null.
            return _cfgLayout.SamplingFrequency?.Samplings?.FirstOrDefault(r => index < r.EndSamp);
        }
    }
}
