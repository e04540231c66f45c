/*
 * Loads COMTRADE recordings and merges several into one recording on a shared time grid.
 * LoadOscills builds Comtrade objects from paths. UniteComtrades picks a common sampling rate and
 * resamples any file at another rate through ConvertFrequencyOscill and the Lagrange helper. It
 * then pads every channel to one length, renumbers the channels and builds the merged DatLayout.
 * The merged configuration is kept in the static combinedCfgLayout, which the CopyGeneralInfo and
 * CopyTimeOffset helpers write into, so those helpers are only meaningful after UniteComtrades has
 * assigned it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared;
using System.Text;
using System.IO;

namespace Comtrade
{
    public static class ComtradeOperations
    {
        /// <summary>
        /// Shared by UniteComtrades and the two Copy helpers; each UniteComtrades call replaces it
        /// with a fresh layout.
        /// </summary>
        static CfgLayout combinedCfgLayout;
        /// <summary>
        /// An explicit encoding is required only when useFileEncoding is false; otherwise each
        /// file's encoding comes from Common.GetFileEncoding. With hdrAndInf, the constructor also
        /// gets the matching data-file path, formed by swapping the extension for
        /// FileConstants.DatFileExtension.
        /// </summary>
        public static Comtrade[] LoadOscills(List<String> paths, Encoding encoding = null, bool useFileEncoding = true, bool hdrAndInf = false)
        {
            if ((encoding == null) && (!useFileEncoding)) throw new ArgumentNullException("encoding");
            if (paths.IsNullOrEmpty()) throw new ArgumentNullException("paths");

            if (hdrAndInf) return useFileEncoding ? paths.Select(path => new Comtrade(path, Path.ChangeExtension(path, FileConstants.DatFileExtension), Common.GetFileEncoding(path), true)).ToArray() : paths.Select(path => new Comtrade(path, Path.ChangeExtension(path, FileConstants.DatFileExtension), encoding, true)).ToArray();
            else return useFileEncoding ? paths.Select(path => new Comtrade(path, Common.GetFileEncoding(path), true)).ToArray() : paths.Select(path => new Comtrade(path, encoding, true)).ToArray();
        }


        /// <summary>
        /// Returns true when every trigger lies within intervalTriggerTimeMs of the first trigger.
        /// DateTime ticks are 100 ns, so 10000 ticks make one millisecond. For example, 5 ms
        /// becomes 50000 ticks, and triggers 3 ms apart (30000 ticks) pass.
        /// </summary>
        public static bool TriggerTimeCheckInterval(List<Timestamp> triggerList, decimal intervalTriggerTimeMs)
        {
            if (triggerList == null) throw new ArgumentNullException("triggerList");
            if (!triggerList.Any()) throw new InvalidOperationException("triggerList");

            int ticksPerSecond = 10000;
            var firstTriggerTime = triggerList.FirstOrDefault();

            return !triggerList.Any(x => (decimal)Math.Abs(x.ToDateTime().Ticks - firstTriggerTime.ToDateTime().Ticks) > intervalTriggerTimeMs * ticksPerSecond);
        }

        /// <summary>
        /// Merges only when all trigger times fall inside intervalMs of the first one; otherwise it
        /// returns null without merging.
        /// </summary>
        public static Comtrade UniteComtrades(Comtrade[] comtrades, List<String> prefixes, Encoding encoding, bool useMinFrequency, decimal intervalMs)
        {
            if (TriggerTimeCheckInterval(comtrades.Select(x => x.CfgLayout.TriggerPoint).ToList(), intervalMs))
                return UniteComtrades(comtrades, prefixes, encoding, useMinFrequency);

            return null;
        }

        public static Comtrade UniteComtrades(Comtrade[] comtrades, List<String> prefixes, Encoding encoding, bool useMinFrequency)
        {
            if (encoding == null) throw new ArgumentNullException("encoding");
            if (comtrades.IsNullOrEmpty()) throw new ArgumentNullException("comtrades");
            if (prefixes.IsNullOrEmpty()) throw new ArgumentNullException("prefixes");

            // Prefixes are rewritten through
            // Common.ReplaceAllCharactersExceptRusNumericSymbolsExclusion, with '.' passed as the
            // exclusion and replacement, but only when none of them is null or empty.
            if (!prefixes.Any(string.IsNullOrEmpty))
                prefixes = prefixes.Select(x => x.Replace(x, Common.ReplaceAllCharactersExceptRusNumericSymbolsExclusion(x, ".".ToCharArray(), '.'))).ToList();

            combinedCfgLayout = new CfgLayout();
            combinedCfgLayout.Timestamps = new List<decimal?>();

            var aChannels = new List<AnalogChannel>();
            var dChannels = new List<DigitalChannel>();

            decimal currentTime = 0;

            // Only the first sampling-rate entry of each file is compared. For 1000 Hz and 2000 Hz
            // inputs, useMinFrequency gives 1000, otherwise 2000.
            var frequency = useMinFrequency ? comtrades.Min(x => x.CfgLayout.SamplingFrequency.Samplings.FirstOrDefault()?.Samp) : comtrades.Max(x => x.CfgLayout.SamplingFrequency.Samplings.FirstOrDefault()?.Samp);
            if (!frequency.HasValue || (frequency <= 0))
            {
                throw new InvalidOperationException("Частота дискретизации не может быть неизвестной или меньше 0");
            }

            var period = 1.0M / (decimal)frequency.Value;

            var startTime = comtrades.Min(x => x.CfgLayout.StartPoint.TotalSeconds);
            var endTime = comtrades.Max(x => x.CfgLayout.StartPoint.TotalSeconds);
            var maxTimestamp = comtrades.Max(x => x.CfgLayout.Timestamps.Last());

            // Sample count of the merged grid spans from the earliest start to the latest start
            // plus the longest recording. Example: starts 0.01 s apart, longest last timestamp
            // 0.5, period 0.001 gives round(0.51 / 0.001) + 1 = 511 samples.
            var maxTimestampInRealSeconds = (int)(Math.Round((double)((endTime - startTime + maxTimestamp) / period))) + 1; 

            for (int i = 0; i < maxTimestampInRealSeconds; i++, currentTime += period)
                combinedCfgLayout.Timestamps.Add(currentTime);

            int index = 0;

            var firstElement = comtrades.FirstOrDefault()?.CfgLayout;
            if (firstElement == null) return null;

            combinedCfgLayout.SamplingFrequency.NRates = firstElement.SamplingFrequency.NRates;
            combinedCfgLayout.SamplingFrequency.Samplings.Add(new SampleRate());
            combinedCfgLayout.SamplingFrequency.Samplings[0].Samp = frequency.Value;
            combinedCfgLayout.SamplingFrequency.Samplings[0].EndSamp = maxTimestampInRealSeconds;
            combinedCfgLayout.DataFileType.Ft = firstElement.DataFileType.Ft;

            // Takes the StartPoint of the first file whose start equals the earliest start, so the
            // merged recording begins where the earliest input begins.
            combinedCfgLayout.StartPoint = comtrades.ElementAt(comtrades.Select(x => x.CfgLayout.StartPoint.TotalSeconds).ToList().IndexOf(startTime)).CfgLayout.StartPoint;
            combinedCfgLayout.TriggerPoint = firstElement.TriggerPoint;
            combinedCfgLayout.TimestampMultiplicationFactor.Timemult = firstElement.TimestampMultiplicationFactor.Timemult;

            foreach (var comtrade in comtrades)
            {
                // Missing prefixes are filled with the 1-based file position, so a third file with
                // only two prefixes supplied gets "3". A non-empty prefix then gains " - ",
                // turning channel "Ia" under prefix "A" into "A - Ia".
                if (prefixes.Count <= index) prefixes.Add((index + 1).ToString());
                if (!string.IsNullOrEmpty(prefixes[index]))
                    prefixes[index] += " - ";

                // Files at another rate are resampled in place first, so the copying below reads
                // their converted values and timestamps.
                if (!Equals(comtrade.CfgLayout.SamplingFrequency.Samplings.FirstOrDefault()?.Samp, frequency)) //пересчитать
                {                    
                    var changedLayout = ConvertFrequencyOscill(comtrade.CfgLayout, frequency.Value);
                    if (changedLayout != null)
                    {
                        comtrade.CfgLayout.AnalogChannels = changedLayout.AnalogChannels;
                        comtrade.CfgLayout.DigitalChannels = changedLayout.DigitalChannels; 
                        comtrade.CfgLayout.SamplingFrequency.Samplings[0].EndSamp = changedLayout.SamplingFrequency.Samplings[0].EndSamp;                    
                    }
                }

                // Number of leading empty slots for a file that starts later than the earliest
                // one. It is truncated toward zero, e.g. 0.0105 s later at period 0.001 gives 10.
                var diff = (int)((comtrade.CfgLayout.StartPoint.TotalSeconds - startTime) / period);

                // AsOrdered keeps the channel order. AddRange consumes the query before index is
                // incremented, so prefixes[index] refers to the current file. Each analog channel
                // becomes diff NaN values, then its own samples, then NaN up to the merged length.
                aChannels.AddRange(
                    comtrade.CfgLayout.AnalogChannels.AsParallel().AsOrdered().Select(
                        channel =>
                        {
                            var values = new List<double>();

                            for (int i = 0; i < diff; i++)
                                values.Add(double.NaN);

                            values.Add(channel.AValues[0]);

                            for (int i = 1; i < comtrade.CfgLayout.Timestamps.Count; i++)
                            {
                                values.Add(channel.AValues[i]);
                            }

                            channel.AValues = values;
                            channel.ChId = prefixes[index] + channel.ChId;

                            while (values.Count < maxTimestampInRealSeconds)
                                values.Add(double.NaN);

                            channel.AValues = values;

                            return channel;
                        }));

                // Digital channels are padded the same way, but with false before the file starts
                // and null after it ends.
                dChannels.AddRange(
                    comtrade.CfgLayout.DigitalChannels.AsParallel().AsOrdered().Select(
                        channel =>
                            {
                                var values = new List<bool?>();

                                for (int i = 0; i < diff; i++)
                                    values.Add(false);

                                values.Add(channel.DValues[0]);

                                for (int i = 1; i < comtrade.CfgLayout.Timestamps.Count; i++)
                                {
                                    values.Add(channel.DValues[i]);
                                }

                                
                                channel.ChId = prefixes[index] + channel.ChId;

                                while (values.Count < maxTimestampInRealSeconds)
                                    values.Add(null);

                                channel.DValues = values;

                                return channel;
                            }));

                index++;
            }

            // ToList forces the lazy Select to run, numbering channels 1-based across all files.
            // Two files with three analog channels each give An 1 to 6.
            aChannels.Select(
                (x, i) => x.An = ++i).ToList();

            dChannels.Select(
                (x, i) => x.Dn = ++i).ToList();

            combinedCfgLayout.Version = comtrades.Max(x => x.CfgLayout.Version);

            // Uses the general info of the first file that has any; otherwise empty names with
            // revision year 2013.
            var comtradeWithGeneralInfo = comtrades.FirstOrDefault(x => x.CfgLayout.GeneralInfo != null);
            var generalInfo = comtradeWithGeneralInfo == null ? 
                new GeneralInfo { StationName = string.Empty, RecDevId = string.Empty, RevYear = (int)2013 } :
                comtradeWithGeneralInfo.CfgLayout.GeneralInfo;

            CopyGeneralInfo(generalInfo);

            // Time-offset data is copied only for revision year 2013 or later, taken from the
            // first file that has it or else all zero.
            if (combinedCfgLayout.GeneralInfo.RevYear >= 2013)
            {
                var comtradeWithTimeOffset = comtrades.FirstOrDefault(x => x.CfgLayout.TimeOffset != null);
                var timeOffset = comtradeWithTimeOffset == null ? 
                    new TimeOffset { LocalHours = 0, LocalMinutes = 0, TimeHours = 0, TimeMinutes = 0 } : 
                    comtradeWithTimeOffset.CfgLayout.TimeOffset;

                CopyTimeOffset(timeOffset);
            }

            combinedCfgLayout.AnalogChannels = new AnalogChannel[aChannels.Count];
            combinedCfgLayout.DigitalChannels = new DigitalChannel[dChannels.Count];

            for (int i = 0; i < combinedCfgLayout.AnalogChannels.Count(); i++)
                combinedCfgLayout.AnalogChannels[i] = aChannels[i];

            for (int i = 0; i < combinedCfgLayout.DigitalChannels.Count(); i++)
                combinedCfgLayout.DigitalChannels[i] = dChannels[i];

            // The data layout is built from the finished configuration, so every channel must
            // already hold exactly maxTimestampInRealSeconds values.
            var combinedDatLayout = new DatLayout(combinedCfgLayout, encoding);
            var combinedComtrade = new Comtrade(combinedCfgLayout, combinedDatLayout, encoding);

            return combinedComtrade;
        }

        static void CopyGeneralInfo(GeneralInfo generalInfo)
        {
            combinedCfgLayout.GeneralInfo.RevYear = generalInfo.RevYear;
            combinedCfgLayout.GeneralInfo.RecDevId = generalInfo.RecDevId;
            combinedCfgLayout.GeneralInfo.StationName = generalInfo.StationName;
        }

        static void CopyTimeOffset(TimeOffset timeOffset)
        {
            combinedCfgLayout.TimeOffset.IsLocalNotUsed = timeOffset.IsLocalNotUsed;
            combinedCfgLayout.TimeOffset.LocalCode = timeOffset.LocalCode;
            combinedCfgLayout.TimeOffset.LocalHours = timeOffset.LocalHours;
            combinedCfgLayout.TimeOffset.LocalMinutes = timeOffset.LocalMinutes;
            combinedCfgLayout.TimeOffset.TimeCode = timeOffset.TimeCode;
            combinedCfgLayout.TimeOffset.TimeHours = timeOffset.TimeHours;
            combinedCfgLayout.TimeOffset.TimeMinutes = timeOffset.TimeMinutes;
        }

        /// <summary>
        /// Evaluates the Lagrange polynomial through the given points at searchPoint, as the sum of
        /// y_i times the product of (x - x_j) / (x_i - x_j). Pairs with equal x are skipped to
        /// avoid dividing by zero. Example: points (0,0) and (1,2) at 0.5 give 2 × 0.5 / 1 = 1.
        /// </summary>
        private static double CalculateInterpolationLograng(List<double> listPointsX, List<double> listPointsY, decimal searchPoint)
        {
            double result = 0;

            for (int i = 0; i < listPointsX.Count; i++)
            {
                double lagrangBasis = 1;
                for (int j = 0; j < listPointsX.Count; j++)
                    if (j != i && Math.Abs(listPointsX[i] - listPointsX[j]) > double.Epsilon)
                        lagrangBasis *= ((double)searchPoint - listPointsX[j]) / (listPointsX[i] - listPointsX[j]);

                result += lagrangBasis * listPointsY[i];
            }

            return result;
        }

        /// <summary>
        /// Returns null when the layout already has the requested rate; otherwise it resamples this
        /// layout in place and returns the same object. Timestamps are rounded to 6 decimals when
        /// BasicTimeUnit is 0 and to 9 otherwise. Example: a last timestamp of 0.5 at 2000 Hz gives
        /// 0.5 / 0.0005 + 1 = 1001 samples.
        /// </summary>
        public static CfgLayout ConvertFrequencyOscill(CfgLayout cfgLayout, double frequency)
        {
            if (Math.Abs(cfgLayout.SamplingFrequency.Samplings[0].Samp - frequency) < double.Epsilon)
                return null;
 
            var period = 1.0M / (decimal)frequency;
            var basicTimeUnitLength = (int)cfgLayout.StartPoint.BasicTimeUnit == 0 ? 6 : 9;
            var totalSamples = (int)Math.Round((double)(cfgLayout.Timestamps.Last() / period)) + 1;  

            var lastTimestamp = cfgLayout.Timestamps.Last();

            // Interpolation uses a sliding window of up to 15 original points. The first window
            // holds the first 10 (15 − 5).
            int countTakes = 15;
            int offset = 5;

            cfgLayout.AnalogChannels.AsParallel().ForAll(
                x =>
                {
                    // index walks the original timestamps. It advances only while the new grid
                    // time has reached Timestamps[index], so each interpolated point lies before
                    // Timestamps[index].
                    var index = 1;
                    var listPointsX = new List<double>();
                    var listPointsY = new List<double>();

                    decimal currentTimestamp = 0;

                    List<double> values = new List<double>();
                    values.Add(x.AValues.FirstOrDefault());

                    var take = countTakes - offset;

                    listPointsX.AddRange(cfgLayout.Timestamps.Take(take).Select(k => (double)k));
                    listPointsY.AddRange(x.AValues.Take(take));

                    for (decimal time = period; currentTimestamp < lastTimestamp;)
                    {
                        currentTimestamp = Math.Round(time, basicTimeUnitLength);

                        if (!(currentTimestamp >= cfgLayout.Timestamps[index]))
                        {
                            // When the grid time passes the x-value five points from the window's
                            // end (or its last point for short windows), the window is reloaded as
                            // 15 points starting 5 before index. This keeps the target near the
                            // window's middle.
                            if ((double)time > (listPointsX.Count > offset ? listPointsX[listPointsX.Count - offset] : listPointsX.LastOrDefault()))
                            {
                                listPointsX.Clear();
                                listPointsY.Clear();

                                listPointsX.AddRange(cfgLayout.Timestamps.Skip(index - offset).Take(countTakes).Select(k => (double)k));
                                listPointsY.AddRange(x.AValues.Skip(index - offset).Take(countTakes));                                
                            }

                            values.Add(CalculateInterpolationLograng(listPointsX, listPointsY, currentTimestamp));
                            time += period;
                            continue;
                        }

                        index++;                        
                    }
                    
                    // After the loop, currentTimestamp is the grid time that reached the last
                    // original timestamp. One more value is evaluated at one rounded period before
                    // it.
                    values.Add(CalculateInterpolationLograng(listPointsX, listPointsY, currentTimestamp - Math.Round(period, basicTimeUnitLength)));

                    x.AValues = values;
                }            
            );

            // Digital channels are sample-and-hold: each grid time takes the latest original
            // sample at or before it, DValues[index - 1].
            cfgLayout.DigitalChannels.AsParallel().ForAll(
                x =>
                {
                    var index = 1;

                    var values = new List<bool?>();
                    values.Add(x.DValues.FirstOrDefault());

                    decimal currentTimestamp = 0;

                    for (decimal time = period; currentTimestamp < lastTimestamp;)
                    {
                        currentTimestamp = Math.Round(time, basicTimeUnitLength);

                        if (!(currentTimestamp >= cfgLayout.Timestamps[index]))
                        {
                            values.Add(x.DValues[index - 1]);
                            time += period;
                            continue;
                        }

                        index++;
                    }

                    values.Add(x.DValues[index - 1]);

                    x.DValues = values;
                }
            );

            // The timestamps are rebuilt as multiples of the new period, e.g. 0, 0.0005, 0.001 at
            // 2000 Hz, and EndSamp is set to the new sample count.
            cfgLayout.Timestamps.Clear();
            for (int i = 0; i < totalSamples; i++)
                cfgLayout.Timestamps.Add(i * period);

            cfgLayout.SamplingFrequency.Samplings[0].Samp = frequency;
            cfgLayout.SamplingFrequency.Samplings[0].EndSamp = totalSamples;

            return cfgLayout;
        }
    }
}
