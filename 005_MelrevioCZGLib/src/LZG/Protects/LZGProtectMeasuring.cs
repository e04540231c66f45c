/*
 * Keeps the measured values of a protect description. LZGProtectMeasuringList creates each
 * LZGProtectMeasuring through AddMeasuring, which ties the item to the list. An item finds its
 * Index by looking itself up in that list.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG.Protects
{
    [Serializable]
    public class LZGProtectMeasuring
    {
        private readonly LZGProtectMeasuringList _owner;

        public int Index
        {
            // Looked up on each read by a linear search; it gives -1 for an item that is not in
            // its owner's list.
            get { return _owner.IndexOf(this); }
        }

        /// <summary>
        /// Name and type code are fixed at creation; the other properties can be set afterwards.
        /// </summary>
        public string Name { get; private set; }
        public int MeasuringTypeCode { get; private set; }
        public Melrevio.CZGLib.LZG.Units.LZGUnit Unit { get; set; }
        public MeasurandViewType MeasurandViewType { get; set; }
        public string Formula { get; set; }
        public ProtectMeasuringRangeUsing RangeUsing { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }

        public LZGProtectMeasuring(LZGProtectMeasuringList owner,
            string name, int measuringTypeCode)
        {
            _owner = owner;
            Name = name;
            MeasuringTypeCode = measuringTypeCode;
        }
    }

    [Serializable]
    public class LZGProtectMeasuringList : IEnumerable<LZGProtectMeasuring>
    {
        private LZGProtect m_Owner;
        
        public int Count
        {
            get { return m_MeasuringList.Count; }
        }

        public LZGProtectMeasuring this[int index]
        {
            // There is no range check here, so a bad index throws ArgumentOutOfRangeException from
            // the list.
            get { return m_MeasuringList[index]; }
        }

        private List<LZGProtectMeasuring> m_MeasuringList = new List<LZGProtectMeasuring>();

        public LZGProtectMeasuringList(LZGProtect owner)
        {
            m_Owner = owner;
        }

        internal LZGProtectMeasuring AddMeasuring(string name, int measuringTypeCode)
        {
            // This is the only path in this file that adds items, so every item in the list has
            // this list as its owner.
            LZGProtectMeasuring item = new LZGProtectMeasuring(this, name, measuringTypeCode);
            m_MeasuringList.Add(item);
            return item;
        }

        public int IndexOf(LZGProtectMeasuring measuring)
        {
            return m_MeasuringList.IndexOf(measuring);
        }

        public IEnumerator<LZGProtectMeasuring> GetEnumerator()
        {
            return m_MeasuringList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_MeasuringList.GetEnumerator();
        }
    }
}
