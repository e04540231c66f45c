/*
 * Models a parsed oscillogram: header values, a list of channel configurations, and a list of
 * RateData blocks that hold the samples. XmlRoot and XmlArray attributes map it to an Oscillogram
 * XML document. Each list is exposed through an array property whose getter returns a copy and
 * whose setter appends, and unrecognised XML is kept in unknown-element and unknown-attribute
 * lists. IsSame compares two oscillograms on header fields and configurations. Clone deep-copies
 * configurations and data through their own Clone methods, and subclasses can name extra types
 * through OverridenTypes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Pelvivik.Oscill.Business
{
    /// <summary>
    /// Базовый класс для всех "высокоуровневых" осциллограмм
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "Oscillogram")]
    public class OscillogramBase
    {
        private int _analogCount;
        private string _comment;
        private int _discreteCount;
        private uint _registratorID;
        private string _registratorName;
        private int _signalCount;
        private DateTime _startTime;
        private string _stationName;
        private DateTime _triggerTime;

        /// <summary>
        /// Имя подстанции
        /// </summary>
        public string StationName
        {
            get { return _stationName; }
            set { _stationName = value; }
        }

        /// <summary>
        /// ID регистратора
        /// </summary>
        public uint RegistratorID
        {
            get { return _registratorID; }
            set { _registratorID = value; }
        }

        /// <summary>
        /// Имя регистратора
        /// </summary>
        public string RegistratorName
        {
            get { return _registratorName; }
            set { _registratorName = value; }
        }

        /// <summary>
        /// Количество аналоговых каналов
        /// </summary>
        public int AnalogCount
        {
            get { return _analogCount; }
            set { _analogCount = value; }
        }

        /// <summary>
        /// Количество дискретных каналов
        /// </summary>
        public int DiscreteCount
        {
            get { return _discreteCount; }
            set { _discreteCount = value; }
        }

        /// <summary>
        /// Список конфигураций для каналов
        /// </summary>
        [XmlIgnore]
        public IList<ChannelConfigBase> ChannelConfigs
        {
            get { return _channelConfigs; }
        }

        /// <summary>
        /// Список конфигураций для каналов (для сериализации).
        /// </summary>
        [XmlArray("Config")]
        [XmlArrayItem("AnalogChannel", Type = typeof (AnalogChannelConfig))]
        [XmlArrayItem("DiscreteChannel", Type = typeof (DiscreteChannelConfig))]
        public ChannelConfigBase[] XmlChannelConfigs
        {
            // XmlArrayItem maps AnalogChannel and DiscreteChannel elements to AnalogChannelConfig
            // and DiscreteChannelConfig; subtypes such as the COMTRADE 99 configs are not named
            // here.
            get { return _channelConfigs.ToArray(); }
            set
            {
                // Appends to any configs already present, so the XmlSerializer assignment during
                // reading adds to the list rather than replacing it.
                if (value != null)
                    _channelConfigs.AddRange(value);
            }
        }

        /// <summary>
        /// Список данных для каналов за циклы
        /// </summary>
        [XmlIgnore]
        public IList<RateData> ChannelData
        {
            get { return _channelData; }
        }

        /// <summary>
        /// Declared after the properties that use them; field initializers still run before any
        /// constructor body, so the lists are never null on a new instance.
        /// </summary>
        private List<ChannelConfigBase> _channelConfigs = new List<ChannelConfigBase>();
        private List<RateData> _channelData = new List<RateData>();

        /// <summary>
        /// Список циклов/данных (для сериализации).
        /// </summary>
        [XmlArray("Data")]
        [XmlArrayItem("RateData")]
        public RateData[] XmlChannelData
        {
            get { return _channelData.ToArray(); }
            set
            {
                if (value != null)
                    _channelData.AddRange(value);
            }
        }

        /// <summary>
        /// Частота сети
        /// </summary>
        public double Frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }

        /// <summary>
        /// Время начала записи
        /// </summary>
        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        /// <summary>
        /// Время срабатывание пуска
        /// </summary>
        public DateTime TriggerTime
        {
            get { return _triggerTime; }
            set { _triggerTime = value; }
        }

        /// <summary>
        /// Комментарий
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        /// <summary>
        /// A new oscillogram assumes 50 until Frequency is set.
        /// </summary>
        private double _frequency = 50;

        private List<XmlAttribute> _unknownAttributes = new List<XmlAttribute>();
        private List<XmlElement> _unknownElements = new List<XmlElement>();

        /// <summary>
        /// Получить/добавить список незнакомых элементов.
        /// </summary>
        [XmlIgnore]
        public IList<XmlElement> UnknownElements
        {
            get { return _unknownElements; }
        }

        /// <summary>
        /// Получить/добавить список незнакомых элементов (для сериализации).
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] XmlUnknownElements
        {
            get { return _unknownElements.ToArray(); }
            set
            {
                if (value != null)
                    _unknownElements.AddRange(value);
            }
        }

        /// <summary>
        /// Получить/добавить список незнакомых атрибутов.
        /// </summary>
        [XmlIgnore]
        public IList<XmlAttribute> UnknownAttributes
        {
            get { return _unknownAttributes; }
        }

        /// <summary>
        /// Получить/добавить список незнакомых атрибутов (для сериализации).
        /// </summary>
        [XmlAnyAttribute]
        public XmlAttribute[] XmlUnknownAttributes
        {
            get { return _unknownAttributes.ToArray(); }
            set
            {
                if (value != null)
                    foreach (XmlAttribute at in value)
                    {
                        // Removing first keeps one entry per equal attribute and moves it to the
                        // end.
                        _unknownAttributes.Remove(at);
                        _unknownAttributes.Add(at);
                    }
            }
        }

        /// <summary>
        /// Перекрытые типы, для сериализацмм.
        /// </summary>
        public virtual Type[] OverridenTypes
        {
            // Null in the base class; Comtrade99Oscillogram returns its COMTRADE 99 channel config
            // types.
            get { return null; }
        }

        /// <summary>
        /// Returns false when the counts differ; otherwise it ANDs Equals over every index without
        /// stopping early. For example, two lists of 3 with a mismatch at index 0 still check
        /// indexes 1 and 2. A null element in a1 or a null list throws NullReferenceException.
        /// </summary>
        protected bool ArraysEqual<T>(IList<T> a1, IList<T> a2)
        {
            bool result = true;
            if (a1.Count != a2.Count)
                result = false;
            else
            {
                for (int i = 0; i < a1.Count; i++)
                    result &= a1[i].Equals(a2[i]);
            }
            return result;
        }

        /// <summary>
        /// Сравнивает есть ли различия между двумя осциллограммам
        /// гонорится только о полях, но не о списках.
        /// </summary>
        /// <param name="osc"></param>
        /// <returns></returns>
        public virtual bool IsSame(OscillogramBase osc)
        {
            // Channel data is compared by block count only, and configurations element by element
            // through their Equals. RegistratorName and the unknown XML lists are not compared,
            // and a null osc throws.
            bool result = osc._analogCount == _analogCount &&
                          osc._discreteCount == _discreteCount &&
                          osc._triggerTime == _triggerTime &&
                          osc._frequency == _frequency &&
                          osc._channelData.Count == _channelData.Count &&
                          osc._registratorID == _registratorID &&
                          osc._signalCount == _signalCount &&
                          osc._startTime == _startTime &&
                          osc._stationName == _stationName &&
                          osc._comment == _comment &&
                          ArraysEqual(osc._channelConfigs, _channelConfigs);

            return result;
        }

        /// <summary>
        /// Клонировать осциллограмму
        /// </summary>
        /// <returns></returns>
        public virtual OscillogramBase Clone()
        {
            // Creates the runtime type, so the clone of a subclass is the same subclass, but only
            // the fields declared here are copied. Subclass fields such as DateType and
            // TimeMultiplicationFactor keep their defaults unless the subclass overrides Clone,
            // and the unknown XML lists start empty.
            OscillogramBase ret = (OscillogramBase) Activator.CreateInstance(GetType());
            ret._analogCount = _analogCount;
            ret._comment = _comment;
            ret._discreteCount = _discreteCount;

            ret._triggerTime = _triggerTime;
            ret._frequency = _frequency;

            ret._registratorID = _registratorID;
            ret._registratorName = _registratorName;
            ret._signalCount = _signalCount;
            ret._startTime = _startTime;
            ret._stationName = _stationName;

            // Each config and RateData is cloned, so edits to the copy do not reach this
            // instance's configs or data.
            for (int i = 0; i < _channelConfigs.Count; i++)
                ret._channelConfigs.Add(_channelConfigs[i].Clone());

            for (int i = 0; i < _channelData.Count; i++)
                ret._channelData.Add(_channelData[i].Clone());
            return ret;
        }
    }
}
