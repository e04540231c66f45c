/*
 * Loads the SmvBlocksSignalStates section into signal states, one per 1-based record, with the
 * name from parameter 0, the signal group value id from 1 and a basic-diagnostic flag from 2.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgSmvBlocksSignalState : LzgElement<LzgSmvBlocksSignalStateList>
    {
        public int LzgSmvSignalGroupValueId { get; set; }

        public bool IsBasicDiagnostic { get; set; }
    }

    [Serializable]
    public class LzgSmvBlocksSignalStateList : LzgElementListComponent2<LzgSmvBlocksSignalState>
    {
        // Название заголовка в CZG файле
        private const string _ComponentName = "SmvBlocksSignalStates";

        /// <summary>
        /// Created with the same config in the constructor, so it is never null after construction.
        /// This class's Load does not fill it, so it needs its own Load call.
        /// </summary>
        public LzgSmvSignalGroupValueList SmvSignalGroupValueList;

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public LzgSmvBlocksSignalStateList(LzgConfig2 owner) : base(owner)
        {
            SmvSignalGroupValueList = new LzgSmvSignalGroupValueList(owner);
        }

        public void Load(IETALReader lzgReader)
        {
            var count = lzgReader.GetElementsCount(ComponentName);
            for (var elementIndex = 0; elementIndex < count; elementIndex++)
            {
                var newSvBlocksSignalState = new LzgSmvBlocksSignalState();
                Add(newSvBlocksSignalState);
                var recordIndex = elementIndex + 1;
                newSvBlocksSignalState.Name = lzgReader.ReadElementParameterAsString(ComponentName, recordIndex, 0, "");
                // The id is stored as read; nothing here checks it against
                // SmvSignalGroupValueList.
                newSvBlocksSignalState.LzgSmvSignalGroupValueId = lzgReader.ReadElementParameterAsInt(ComponentName, recordIndex, 1, 0);
                newSvBlocksSignalState.IsBasicDiagnostic = lzgReader.ReadElementParameterAsBool(ComponentName, recordIndex, 2, false);
            }
        }
    }
}
