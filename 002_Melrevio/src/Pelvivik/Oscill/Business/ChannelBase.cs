using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelvivik.Oscill.Business
{
    /// <summary>
    /// Модель канала
    /// </summary>
    [Serializable]
    public abstract class ChannelBase
    {
        /// <summary>
        /// Holds raw Int16 samples. Any scaling (A, B) is left to the matching channel config.
        /// </summary>
        private readonly List<Int16> _values = new List<Int16>();

        /// <summary>
        /// Получить Показания канала осциллограммы за цикл.
        /// </summary>
        public IList<Int16> Values
        {
            get { return _values; }
        }


        /// <summary>
        /// Список показаний канала (для сериализации).
        /// </summary>
        [XmlArray("Readings")]
        [XmlArrayItem("Item")]
        public Int16[] XmlValues
        {
            get { return _values.ToArray(); }
            // Appends and does not check for null, so setting a null value throws.
            set { _values.AddRange(value); }
        }

        /// <summary>
        /// Клонировать канал
        /// </summary>
        /// <returns></returns>
        public ChannelBase Clone()
        {
            // Uses the parameterless constructor of the runtime type, so every subclass must
            // provide one.
            ChannelBase ret = (ChannelBase) Activator.CreateInstance(GetType());
            for (int i = 0; i < _values.Count; i++)
                ret._values.Add(_values[i]);
            return ret;
        }
    }
}
