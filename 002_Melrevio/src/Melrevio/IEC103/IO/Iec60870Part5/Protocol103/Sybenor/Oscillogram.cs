/*
 * Serializable record of one oscillogram: header flags and times, analog channels each holding raw
 * and converted samples, and discrete points stored sparsely as (Fun, Inf, Offset, Value) entries.
 * GetDiscreteChannels turns those sparse entries into one dense bool array per Fun and Inf pair,
 * PointsCount long, carrying each value forward until the next entry. IntervalMicrosecondsReal
 * corrects a whole-microsecond interval that ends in a third.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    [Serializable]
    public class Oscillogram
    {
        private readonly List<AnalogChannel> _analogChannels = new List<AnalogChannel>();
        private readonly List<DiscretePoint> _discretePoints = new List<DiscretePoint>();
        private DateTime _dateTime;
        private bool _dateTimeIsInvalid;
        private bool _initByProtection;
        private ushort _intervalMicroseconds;
        private ushort _number;
        private ushort _numberOfGridFaults;
        /// <summary>
        /// Number of samples per channel; GetDiscreteChannels sizes its arrays from it, so every
        /// point's Offset must be below it.
        /// </summary>
        private ushort _pointsCount;
        private bool _testMode;
        private TimeSpan _triggerTime;
        private bool _triggerTimeIsInvalid;
        private bool _trip;

        public ushort Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public DateTime DateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }

        public bool DateTimeIsInvalid
        {
            get { return _dateTimeIsInvalid; }
            set { _dateTimeIsInvalid = value; }
        }

        public bool Trip
        {
            get { return _trip; }
            set { _trip = value; }
        }

        public bool TestMode
        {
            get { return _testMode; }
            set { _testMode = value; }
        }

        public bool InitByProtection
        {
            get { return _initByProtection; }
            set { _initByProtection = value; }
        }

        public ushort NumberOfGridFaults
        {
            get { return _numberOfGridFaults; }
            set { _numberOfGridFaults = value; }
        }

        public TimeSpan TriggerTime
        {
            get { return _triggerTime; }
            set { _triggerTime = value; }
        }

        public bool TriggerTimeIsInvalid
        {
            get { return _triggerTimeIsInvalid; }
            set { _triggerTimeIsInvalid = value; }
        }

        public ushort PointsCount
        {
            get { return _pointsCount; }
            set { _pointsCount = value; }
        }

        public ushort IntervalMicroseconds
        {
            get { return _intervalMicroseconds; }
            set { _intervalMicroseconds = value; }
        }

        /// <summary>
        /// Интервал между точками в микросекундах.
        /// </summary>
        public double IntervalMicrosecondsReal
        {
            get
            {
                // Restores an interval stored rounded from a value with a third of a microsecond:
                // 833 becomes 833.333 and 1667 becomes 1666.667, while any other remainder, such
                // as in 1000, is returned unchanged.
                var diff = _intervalMicroseconds%100;
                if (diff == 33) return _intervalMicroseconds + 1.0/3;
                if (diff == 67) return _intervalMicroseconds - 1.0/3;
                return _intervalMicroseconds;
            }
        }

        public IList<DiscretePoint> DiscretePoints
        {
            get { return _discretePoints; }
        }

        public IList<AnalogChannel> AnalogChannels
        {
            get { return _analogChannels; }
        }

        [Serializable]
        public class AnalogChannel
        {
            /// <summary>
            /// Raw and converted samples are separate lists filled by the caller, and nothing here
            /// ties their lengths together.
            /// </summary>
            private readonly List<float> _points = new List<float>();
            private readonly List<short> _rawPoints = new List<short>();
            private byte _number;
            private float _ratedPrimaryValue;
            private float _ratedSecondaryValue;
            private float _referenceFactor;

            public byte Number
            {
                get { return _number; }
                set { _number = value; }
            }

            public float RatedPrimaryValue
            {
                get { return _ratedPrimaryValue; }
                set { _ratedPrimaryValue = value; }
            }

            public float RatedSecondaryValue
            {
                get { return _ratedSecondaryValue; }
                set { _ratedSecondaryValue = value; }
            }

            public float ReferenceFactor
            {
                get { return _referenceFactor; }
                set { _referenceFactor = value; }
            }

            public IList<short> RawPoints
            {
                get { return _rawPoints; }
            }

            public IList<float> Points
            {
                get { return _points; }
            }

            /// <summary>
            /// Returns 0 for an index at or past the end of the raw samples; a negative index still
            /// reaches the list indexer, which throws.
            /// </summary>
            public short GetRawPoint(int index)
            {
                return _rawPoints.Count > index ? _rawPoints[index] : (short) 0;
            }
        }

        /// <summary>
        /// Counts distinct Fun and Inf pairs by packing them into one ushort key with Fun in the
        /// high byte; Fun 1 and Inf 2 give 258, so no two pairs collide.
        /// </summary>
        public int GetDiscreteChannelsCount()
        {
            var channels = new List<ushort>();
            foreach (var pt in _discretePoints)
            {
                var ch = (ushort) ((pt.Fun << 8) + pt.Inf);
                if (!channels.Contains(ch)) channels.Add(ch);
            }
            return channels.Count;
        }

        public DiscreteChannel[] GetDiscreteChannels()
        {
            // Works on a copy so that removing used points leaves DiscretePoints untouched;
            // channels come out in the order they first appear in the list.
            var points = new List<DiscretePoint>(_discretePoints);
            var result = new List<DiscreteChannel>();
            while (points.Count > 0)
            {
                var fun = points[0].Fun;
                var inf = points[0].Inf;
                var values = new bool?[_pointsCount];
                // Takes every point of the current pair out of the copy; a later point at the same
                // Offset overwrites an earlier one.
                for (int i = 0; i < points.Count; )
                {
                    if (points[i].Fun == fun && points[i].Inf == inf)
                    {
                        values[points[i].Offset] = points[i].Value;
                        points.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                int j = 0;
                // Samples before the first known value take that value. Example with PointsCount 5
                // and points at offset 2 (true) and offset 4 (false): values start as null, null,
                // true, null, false; this block fills offsets 0 and 1 with true and leaves j at 2.
                if (values[0] == null)
                {
                    int k = 0;
                    while (values[k += 1] == null) { }
                    var reg = (bool)values[k]; 
                    j = k;
                    do
                    {
                        values[k -= 1] = reg;
                    } while (k > 0);
                }
                var lastValue = (bool)values[0];
                // Fills forward from just after the first known value; in the same example, offset
                // 3 takes true and offset 4 keeps false, which gives true, true, true, true,
                // false.
                while (++j < values.Length)
                {
                    if (values[j] == null)
                    {
                        values[j] = lastValue;
                    }
                    else
                    {
                        lastValue = (bool) values[j];
                    }
                }
                // Every slot has been filled by this point, so each nullable converts to its bool.
                var nativeValues = new bool[_pointsCount];
                for (var i = 0; i < _pointsCount; i++)
                    nativeValues[i] = (bool)values[i];
                result.Add(new DiscreteChannel(fun, inf, nativeValues));
            }
            return result.ToArray();
        }

        /// <summary>
        /// One discrete channel expanded to a value for every sample; Points returns the array
        /// built by GetDiscreteChannels as it is.
        /// </summary>
        public class DiscreteChannel
        {
            private readonly byte _fun;

            private readonly byte _inf;

            private readonly bool[] _points;

            public DiscreteChannel(byte fun, byte inf, bool[] points)
            {
                _fun = fun;
                _inf = inf;
                _points = points;
            }

            public byte Fun
            {
                get { return _fun; }
            }

            public byte Inf
            {
                get { return _inf; }
            }

            public bool[] Points
            {
                get { return _points; }
            }
        }

        /// <summary>
        /// Offset is a sample index within the oscillogram's PointsCount samples.
        /// </summary>
        [Serializable]
        public struct DiscretePoint
        {
            private byte _fun;
            private byte _inf;
            private ushort _offset;
            private bool _value;

            public ushort Offset
            {
                get { return _offset; }
                set { _offset = value; }
            }

            public byte Fun
            {
                get { return _fun; }
                set { _fun = value; }
            }

            public byte Inf
            {
                get { return _inf; }
                set { _inf = value; }
            }

            public bool Value
            {
                get { return _value; }
                set { _value = value; }
            }
        }
    }
}
