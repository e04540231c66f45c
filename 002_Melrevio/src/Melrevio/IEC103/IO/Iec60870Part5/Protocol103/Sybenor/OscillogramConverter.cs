/*
 * Builds a COMTRADE-99 oscillogram from a downloaded Oscillogram. It writes the analog channel
 * configs first and the discrete ones after them. It then adds one rate block whose timestamps are
 * the sample index times the real interval, and whose channel data keeps the same order: raw
 * analog values, then discrete values as 0 or 1. Trigger and start times come from the record's
 * date plus its trigger time of day, and the start is moved back by prefaultTime seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvivik.Oscill.Business;
using Pelvivik.Oscill.Parser.Comtrade;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    static class OscillogramConverter
    {
        public static Comtrade99Oscillogram ConvertToComtradeOscillogram(
            Oscillogram                 oscillogram,
            string                      stationName,
            uint                        registratorID,
            AnalogChannelInfo[]         analogChannelsInfo,
            IEnumerable<DiscreteChannelInfo> discreteChannelsInfo,
            float                       prefaultTime)
        {
            var o = new Comtrade99Oscillogram
            {
                TimeMultiplicationFactor = 1,

                // имя подстанции
                StationName = stationName,

                RegistratorID = registratorID,

                AnalogCount   = oscillogram.AnalogChannels.Count
            };

            var points = oscillogram.GetDiscreteChannels();
            o.DiscreteCount = points.Length;


            // When no analog info is given, one placeholder object is shared by every channel and
            // only its Name is rewritten on each pass. When info is given, the array must hold an
            // entry for each analog channel index.
            AnalogChannelInfo chInfo = null;
            if (analogChannelsInfo == null)
            {
                chInfo = new AnalogChannelInfo
                {
                    Phase            = "",
                    CurcuitComponent = "",
                    UnitSecondary    = ""
                };
            }

            for (int i = 0; i < oscillogram.AnalogChannels.Count; i++)
            {
                if (analogChannelsInfo != null)
                    chInfo = analogChannelsInfo[i];
                else
                    chInfo.Name = $"Канал {i}";

                var ach = new Comtrade99AnalogChannelConfig
                {
                    Number = i + 1,

                    ID = chInfo.Name,

                    PhaseID = chInfo.Phase,
                    Chain   = chInfo.CurcuitComponent,
                    Unit    = chInfo.UnitSecondary,

                    A       = (float) (2.0 / (1 << 16) / oscillogram.AnalogChannels[i].ReferenceFactor),
                    B       = 0,

                    Skew    = 0,

                    Min     = -(1 << (16 - 1)),
                    Max     =  (1 << (16 - 1)) - 1,


                    Primary   = oscillogram.AnalogChannels[i].RatedPrimaryValue / oscillogram.AnalogChannels[i].RatedSecondaryValue,
                    Secondary = 1,

                    // Secondary and primary value specified ( DataScalingIdentifier is 'S')
                    DataScalingIdentifier = Pelvivik.Oscill.Business.DataScalingIdentifier.Secondary

                };
                o.ChannelConfigs.Add(ach);
            }

            for (var i = 0; i < points.Length; ++i)
            {
                // A discrete channel is matched to its description by its Fun and Inf pair. The
                // first match wins, and an unmatched channel gets an ID built from both numbers.
                DiscreteChannelInfo dchInfo = null;
                if (discreteChannelsInfo != null)
                     dchInfo = discreteChannelsInfo.FirstOrDefault(info => info.Fun == points[i].Fun && info.Inf == points[i].Inf);

                var dch = new Comtrade99DiscreteChannelConfig
                {
                    Number      = i + 1,
                    ID          = dchInfo != null ? dchInfo.Name : $"НЕИЗВ_FUN_{points[i].Fun}_INF_{points[i].Inf}",
                    NormalState = 0,
                    PhaseID     = "",
                    Chain       = "",
                };
                o.ChannelConfigs.Add(dch);
            }

            // The sampling rate is 1000000 divided by the interval in microseconds. An interval of
            // 1000 gives 1000 Hz.
            var rate = new RateData
            {
                // в Гц
                Rate = (float) (1000000 / oscillogram.IntervalMicrosecondsReal),
                RateLastNumber = oscillogram.PointsCount
            };

            // Timestamps are offsets in microseconds from the first sample, rounded to whole
            // numbers. With an interval of 833.3, sample 3 gets 2500.
            for (var i = 0; i < oscillogram.PointsCount; ++i)
                rate.Timestamps.Add((int) Math.Round(oscillogram.IntervalMicrosecondsReal*i));

            foreach (var item in oscillogram.AnalogChannels)
            {
                var ch = new AnalogChannel();
                foreach (var el in item.RawPoints)
                    ch.Values.Add(el);
                rate.Channels.Add(ch);
            }

            foreach (var item in points)
            {
                var ch = new DiscreteChannel();
                foreach (var el in item.Points)
                    ch.Values.Add(el ? (short) 1 : (short) 0);
                rate.Channels.Add(ch);
            }

            o.ChannelData.Add(rate);

            // Only the date part of DateTime is kept. TriggerTime supplies the time of day.
            var dt = oscillogram.DateTime.Date;
            dt = dt.Add(oscillogram.TriggerTime);
            o.TriggerTime = dt;
            // The recording is taken to start prefaultTime seconds before the trigger. For
            // example, a trigger at 10:00:01 with prefaultTime 0.5 gives a start of 10:00:00.5.
            o.StartTime = dt.AddSeconds(-prefaultTime);

            o.Comment = "Нет комментария";

            return o;
        }
    }
}
