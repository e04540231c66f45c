/*
 * Sensor output descriptions keyed by an integer. Each holds a series of RC value entries with ADC
 * coefficient bounds and a zero-offset limit. The list reads them from the DescriptionSensorOut
 * section by element position.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgDescriptionSensorOutputs : LzgElement
    {
        public int Key { get; set; }
        /// <summary>
        /// The list is created in the constructor and filled by the loader; the property cannot be
        /// replaced from outside.
        /// </summary>
        public IList<LzgSensorOutputRCValue> RCValues { get; private set; }

        public LzgDescriptionSensorOutputs()
        {
            RCValues = new List<LzgSensorOutputRCValue>();
        }
    }

    [Serializable]
    public class LzgSensorOutputRCValue
    {
        public LzgSensorOutputRCValue()
        {
            // These defaults apply only when an entry is built directly; the loader below supplies
            // its own defaults.
            MinADCCoeff = 0.6;
            MaxADCCoeff = 1.0;
            MaxZeroOffset = 999;
        }

        public double RCValue { get; set; }
        public double MinADCCoeff { get; set; }
        public double MaxADCCoeff { get; set; }
        public int MaxZeroOffset { get; set; }
    }

    [Serializable]
    public class LzgDescriptionSensorOutputsList : LzgElementListComponent2<LzgDescriptionSensorOutputs>
    {
        public override string ComponentName
        {
            get { return "DescriptionSensorOut"; }
        }

        public LzgDescriptionSensorOutputsList(LzgConfig2 owner) : base(owner)
        {
        }

        internal void Load(IETALReader lzgReader)
        {
            int elementCount = lzgReader.GetElementsCount(ComponentName);
            for (int i = 0; i < elementCount; i++)
            {
                string key = lzgReader.ReadElementKey(ComponentName, i);
                var LowOut = new LzgDescriptionSensorOutputs();

                int intKey = 0;
                // A key that is not numeric leaves Key at 0.
                if (int.TryParse(key, out intKey))
                    LowOut.Key = intKey;
                
                int j = 0;
                // Parameters come in groups of six, starting at 0: RC value, minimum and maximum
                // ADC coefficient, maximum zero offset, and two values not read here. Reading
                // stops at the first group whose RC value is missing (default -1) or not positive.
                // For example, 10, 0.5, 1, 20, a, b, 0 gives one entry with RCValue 10 and stops
                // at index 6.
                while (lzgReader.ReadElementParameterAsDouble(ComponentName, key, j, -1.0) > 0.0)
                {
                    LowOut.RCValues.Add(new LzgSensorOutputRCValue
                        {
                            RCValue = lzgReader.ReadElementParameterAsDouble(ComponentName, key, j, -1.0), 
                            MinADCCoeff = lzgReader.ReadElementParameterAsDouble(ComponentName, key, j + 1, 0.0),
                            MaxADCCoeff = lzgReader.ReadElementParameterAsDouble(ComponentName, key, j + 2, 1.0),
                            MaxZeroOffset = lzgReader.ReadElementParameterAsInt(ComponentName, key, j + 3, 999)
                        });

                    j += 6;
                }

                Add(LowOut);
            }
        }
    }
}
