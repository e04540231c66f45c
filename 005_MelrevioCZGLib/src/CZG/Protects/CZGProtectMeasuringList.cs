/*
 * Holds a protection's measurings in the order of the library protection's MeasuringList, creating
 * one CZGProtectMeasuring per library measuring at construction. Items are added only by the
 * constructor through the private AddMeasuring. The positions they take are what
 * CZGProtectMeasuring.Index returns and what the save algorithms' I1, I2, … keys follow.
 */
using System.Collections;
using System.Collections.Generic;

namespace Melrevio.CZGLib.CZG.Protects
{
    /// <summary>Список измерений защиты.</summary>
    [System.Serializable]
    public class CZGProtectMeasuringList : CZGObject, IEnumerable<CZGProtectMeasuring>
    {
        /// <summary>Защита, для которой определен этот список.</summary>
        /// <value>Защита, для которой определен этот список.</value>
        public new CZGProtect Owner { get { return base.Owner as CZGProtect; } }

        /// <summary>Количество измерений</summary>
        public int Count { get { return m_MeasuringList.Count; } }

        /// <summary>Измерение для защиты, расположенное по индексу.</summary>
        /// <param name="index">Индекс этого измерения.</param>
        /// <returns>Возвращает объект типа CZGProtectMeasuring; null, если не найден.</returns>
        public CZGProtectMeasuring this[int index]
        {
            // This delegates to GetMeasuring, so an index outside 0..Count-1 throws
            // ArgumentOutOfRangeException rather than returning null.
            get { return GetMeasuring(index); }
        }

        List<CZGProtectMeasuring> m_MeasuringList = 
            new List<CZGProtectMeasuring>();

        public CZGProtectMeasuringList(CZGProtect owner, LZG.Protects.LZGProtect lzgProtect)
            :base(owner)
        {
            // A null library protection leaves the list empty.
            if (lzgProtect != null)
            {
                foreach (var lzgMeasuring in lzgProtect.MeasuringList)
                    AddMeasuring(lzgMeasuring);
            }
        }

        CZGProtectMeasuring AddMeasuring(LZG.Protects.LZGProtectMeasuring lzgMeasuring)
        {
            var measuring = new CZGProtectMeasuring(this, lzgMeasuring);
            m_MeasuringList.Add(measuring);
            // Each new measuring is registered as a child entity right after it joins the list.
            RegisterChildEntities(measuring);
            return measuring;
        }

        public CZGProtectMeasuring GetMeasuring(int index)
        {
            return m_MeasuringList[index];
        }

        public int IndexOf(CZGProtectMeasuring measuring)
        {
            // Returns -1 when the measuring is not in this list.
            return m_MeasuringList.IndexOf(measuring);
        }

        public IEnumerator<CZGProtectMeasuring> GetEnumerator()
        {
            return m_MeasuringList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_MeasuringList.GetEnumerator();
        }
    }
}
