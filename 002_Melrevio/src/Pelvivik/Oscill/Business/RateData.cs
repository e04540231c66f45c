using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelvivik.Oscill.Business
{
    /// <summary>
    /// Описывает данные за один цикл
    /// </summary>
    [Serializable]
    public class RateData
    {
        /// <summary>
        /// Channel order is expected to match the order of ChannelConfigs, but nothing here checks
        /// it.
        /// </summary>
        private List<ChannelBase> _channels = new List<ChannelBase>();
        private double _rate;
        private int _rateLastNumber;

        /// <summary>
        /// Список времён значения     
        /// </summary>
        private List<Int32> _timestamps = new List<int>();

        /// <summary>
        /// Коэффициент дискретизации
        /// </summary>
        public double Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }

        /// <summary>
        /// Номер последней точки
        /// </summary>
        public int RateLastNumber
        {
            get { return _rateLastNumber; }
            set { _rateLastNumber = value; }
        }


        /// <summary>
        /// Получить список каналов. Данные каналов за цикл. 
        /// </summary>
        public IList<ChannelBase> Channels
        {
            get { return _channels; }
        }

        /// <summary>
        /// Список каналов за цикл (для сериализации).
        /// </summary>
        [XmlArray("Channels")]
        [XmlArrayItem("AnalogChannel", Type = typeof (AnalogChannel))]
        [XmlArrayItem("DiscreteChannel", Type = typeof (DiscreteChannel))]
        public ChannelBase[] XmlChannels
        {
            get { return _channels.ToArray(); }
            // Appends and does not check for null, so a null value throws.
            set { _channels.AddRange(value); }
        }


        /// <summary>
        /// Получить список времён отсчётов за цикл.
        /// </summary>
        public IList<Int32> Timestamps
        {
            get { return _timestamps; }
        }

        /// <summary>
        /// Список времён отсчётов за цикл (для сериализации).
        /// </summary>
        [XmlArray("Timestamps")]
        [XmlArrayItem("Item")]
        public Int32[] XmlTimestamps
        {
            get { return _timestamps.ToArray(); }
            // Appends and does not check for null, so a null value throws.
            set { _timestamps.AddRange(value); }
        }

        public RateData Clone()
        {
            RateData ret = new RateData();
            ret._rate = _rate;
            ret._rateLastNumber = _rateLastNumber;
            // Each channel is cloned deeply. The timestamps are value types, so copying them into
            // a new list is enough.
            ret._channels = _channels.ConvertAll(channel => channel.Clone());
            ret._timestamps = _timestamps.ConvertAll(timestamp => timestamp);
            return ret;
        }
    }
}
