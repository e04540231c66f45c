/*
 * Loads the SmvSignalGroupValue section into signal groups, one per 1-based record, each with a
 * group id from parameter 0, a declared value count from parameter 1 and value names from the next
 * four parameters.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgSmvSignalGroupValueList : LzgElementListComponent2<LzgSmvSignalGroupValue>
    {
        // Название заголовка в CZG файле
        private const string _ComponentName = "SmvSignalGroupValue";
        public override string ComponentName
        {
            get { return _ComponentName; }
        }
        public LzgSmvSignalGroupValueList(LzgConfig2 owner) : base(owner) { }

        public void Load(IETALReader lzgReader)
        {
            var count = lzgReader.GetElementsCount(ComponentName);
            for (var elementIndex = 0; elementIndex < count; elementIndex++)
            {
                // Records are numbered from 1, so element 0 reads record 1.
                var recordIndex = elementIndex + 1;
                var signalGroup = new LzgSmvSignalGroupValue();
                // The group is added before its fields are read, so it is already in the list if a
                // later read throws.
                Add(signalGroup);

                signalGroup.GroupId = lzgReader.ReadElementParameterAsInt(ComponentName, recordIndex, 0, 0);
                signalGroup.CountOfValue = lzgReader.ReadElementParameterAsInt(ComponentName, recordIndex, 1, 0);
                // Reads parameters 2 to 5 as value names and keeps only the non-empty ones, so
                // Values holds at most four entries and may have fewer than CountOfValue.
                for (var i = 2; i < 6; i++)
                {
                    var value = lzgReader.ReadElementParameterAsString(ComponentName, recordIndex, i, string.Empty);
                    if (value.IsNotEmpty()) signalGroup.Values.Add(value);
                }
            }
        }
    }
    [Serializable]
    public class LzgSmvSignalGroupValue : LzgElement<LzgSmvSignalGroupValueList>
    {
        public int GroupId { get; set; }

        public int CountOfValue { get; set; }

        /// <summary>
        /// Initialized per instance, so Load can add names without a null check and no two groups
        /// share a list.
        /// </summary>
        public List<string> Values { get; set; } = new List<string>();
    }
}
