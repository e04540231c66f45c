/*
 * Holds the configuration's frequency groups under the component name "FreqGroups"; the Count
 * setter resizes the list by appending new groups or removing groups from the end.
 */
using System;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.CZGLib.CZG2.Chains
{
    [Serializable]
    public class CzgChainFrequencyGroupsList2 : CzgElementListComponent2<CzgChainFrequencyGroup2>
    {
        public const string _ComponentName = "FreqGroups";
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public int Count
        {
            get { return base.Count; }
            set
            {
                // Grows with Add and shrinks from the last index; e.g. going from 2 to 5 appends
                // three new groups, and going from 5 to 2 removes indices 4, 3 and 2.
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                while (value > Count) Add();
                while (value < Count) RemoveAt(Count - 1);
            }
        }

        public CzgChainFrequencyGroupsList2(CzgConfig2 owner) : base(owner) { }

        public CzgChainFrequencyGroup2 Add()
        {
            // Each new group is built with the parameterless constructor and appended at the end.
            var freqGroup = new CzgChainFrequencyGroup2();
            Add(freqGroup);
            return freqGroup;
        }

        public void Remove(CzgChainFrequencyGroup2 freqGroup)
        {
            if (freqGroup == null) throw new ArgumentNullException("freqGroup") ;
          base.Remove(freqGroup);
        }

        public void RemoveAt(int index)
        {
            // The range is checked before delegating, so a bad index raises
            // ArgumentOutOfRangeException for "index".
            if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");
            base.RemoveAt(index);
        }

        public void Clear()
        {
            base.Clear();
        }
    }
}
