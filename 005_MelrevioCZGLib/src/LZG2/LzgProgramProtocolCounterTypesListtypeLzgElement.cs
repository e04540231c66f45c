/*
 * Loads the Counter_Types section into counter types, one per record, taking the Russian name from
 * parameter 0 and the size from parameter 1 and leaving the English name empty. Each type's Key is
 * its 1-based record number, which is how counter records in protocol sections refer to it.
 */
using System;

using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgProgramProtocolCounterTypesList : LzgElementListComponent2<LzgProgramProtocolCounterType>
    {
        // Название заголовка в CZG файле
        private const string _ComponentName = "Counter_Types";
        public override string ComponentName
        {
            get { return _ComponentName; }
        }
        public LzgProgramProtocolCounterTypesList(LzgConfig2 owner) : base(owner) { }

        public void Load(IETALReader lzgReader)
        {
            int count = lzgReader.GetElementsCount(ComponentName);
            for (int elementIndex = 0; elementIndex < count; elementIndex++)
            {
                int recordIndex = elementIndex + 1;
                LzgProgramProtocolCounterType counter = new LzgProgramProtocolCounterType();
                Add(counter);
                counter.Name_Param.Ru = lzgReader.ReadElementParameterAsString(ComponentName, recordIndex, 0, string.Empty);
                counter.Name_Param.En = string.Empty;
                counter.Size = lzgReader.ReadElementParameterAsInt(ComponentName, recordIndex, 1, 0);
                // The third record gets Key 3, and LoadCounter's First lookup throws if a counter
                // names a key that no record produced.
                counter.Key = recordIndex;
            }
        }
    }
    [Serializable]
    public class LzgProgramProtocolCounterType : LzgElement<LzgProgramProtocolCounterTypesList>
    {

        public int Key { get; set; }
        public int Size { get; set; }
    }
}
