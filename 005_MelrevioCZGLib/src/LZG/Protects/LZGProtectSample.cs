/*
 * Models a list of samples. LZGProtectSampleList creates each LZGProtectSample through AddSample,
 * and a sample finds its Index by searching its owner list. Each sample starts with Value and
 * MinValue at 0 and MaxValue at DefaultMaxSampleCount - 1.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG.Protects
{
    /// <summary>
    /// Представляет уставку в RPZ.
    /// </summary>
    [Serializable]
    public class LZGProtectSample
    {
        /// <summary>
        /// Значение по умолчанию.
        /// </summary>
        public const int DefaultMaxSampleCount = 24;

        LZGProtectSampleList m_Owner;

        public LZGProtectSampleList Owner
        {
            get { return m_Owner; }
        }

        /// <summary>
        /// Индекс уставки в списке.
        /// </summary>
        public int Index
        {
            // Found by a linear search on each read; it gives -1 if the sample is not in its
            // owner's list.
            get { return this.Owner.IndexOf(this); }
        }

        private int m_Value;

        /// <summary>
        /// Значение.
        /// </summary>
        public int Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// With DefaultMaxSampleCount at 24, the starting maximum is 24 - 1 = 23.
        /// </summary>
        private int m_MaxValue = DefaultMaxSampleCount - 1;

        public int MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; }
        }

        private int m_MinValue;

        public int MinValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; }
        }

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        public LZGProtectSample(LZGProtectSampleList owner)
        {
            m_Owner = owner;
        }
    }

    /// <summary>
    /// Представляет список уставок в RPZ.
    /// </summary>
    [Serializable]
    public class LZGProtectSampleList : IEnumerable<LZGProtectSample>
    {
        private LZGProtect m_Owner;

        public LZGProtect Owner
        {
            get { return m_Owner; }
        }


        /// <summary>
        /// Количество элементов в списке.
        /// </summary>
        public int Count
        {
            get { return m_Samples.Count; }
        }

        public LZGProtectSample this[int index]
        {
            get { return GetSample(index); }
        }

        /// <summary>
        /// Insertion order sets each sample's Index, since Index is its position here.
        /// </summary>
        private List<LZGProtectSample> m_Samples = new List<LZGProtectSample>();

        public LZGProtectSampleList(LZGProtect owner)
        {
            m_Owner = owner;
        }

        private LZGProtectSample GetSample(int index)
        {
            // Negative indexes and indexes at or past Count both throw, naming the parameter;
            // unlike the memory maps, this never returns null.
            if (index < 0 || index >= m_Samples.Count)
                throw new ArgumentOutOfRangeException(nameof(index));

            return m_Samples[index];
        }

        /// <summary>
        /// Возвращает индекс заданной уставки в списке.
        /// </summary>
        /// <param name="lzgSample"> </param>
        public int IndexOf(LZGProtectSample lzgSample)
        {
            return m_Samples.IndexOf(lzgSample);
        }

        internal LZGProtectSample AddSample()
        {
            // The sample is linked to this list before it is added, so its Index is valid as soon
            // as AddSample returns.
            LZGProtectSample sample = new LZGProtectSample(this);
            m_Samples.Add(sample);
            
            return sample;
        }

        public IEnumerator<LZGProtectSample> GetEnumerator()
        {
            // Enumerates in list order, which is the same order Index reports.
            return m_Samples.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_Samples.GetEnumerator();
        }
    }
}
