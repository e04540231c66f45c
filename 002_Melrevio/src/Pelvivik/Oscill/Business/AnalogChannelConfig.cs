/*
 * Holds the settings of one analog oscillogram channel, such as its scaling coefficients, value
 * range and data scaling mode, on top of the ID and Number from ChannelConfigBase. XML elements
 * and attributes the serializer does not recognise are kept in two lists through XmlAnyElement and
 * XmlAnyAttribute properties, so they can be written back out. Equals and Clone extend the base
 * versions field by field. Clone relies on the base creating an instance of the runtime type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Pelvivik.Oscill.Business
{
    /// <summary>
    /// Описывает аналоговый канал осциллограммы
    /// </summary>
    [Serializable]
    public class AnalogChannelConfig : ChannelConfigBase
    {
        /// <summary>
        /// Filled through XmlUnknownAttributes during deserialization. Neither Equals nor Clone
        /// looks at this list or the element list, so a clone starts with both empty.
        /// </summary>
        private readonly List<XmlAttribute> _unknownAttributes = new List<XmlAttribute>();

        private readonly List<XmlElement> _unknownElements = new List<XmlElement>();

        private double _a;
        private double _b;
        private string _chain;

        /// <summary>
        /// Defaults to Primary until a caller or the XML sets another value.
        /// </summary>
        private DataScalingIdentifier _dataScalingIdentifier = DataScalingIdentifier.Primary;
        private double _max;
        private double _min;
        private string _phaseID;
        private double _primary;
        private double _secondary;
        private double _skew;
        private string _unit;

        /// <summary>
        /// Идентификатор фазы
        /// </summary> 
        public string PhaseID
        {
            get { return _phaseID; }
            set { _phaseID = value; }
        }

        /// <summary>
        /// Имя цепи
        /// </summary>
        public string Chain
        {
            get { return _chain; }
            set { _chain = value; }
        }

        /// <summary>
        /// Единица измерения
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// Коэффициент a
        /// </summary>
        public virtual double A
        {
            get { return _a; }
            set { _a = value; }
        }

        /// <summary>
        /// Коэффициент b
        /// </summary>
        public virtual double B
        {
            get { return _b; }
            set { _b = value; }
        }

        /// <summary>
        /// Скос канала
        /// </summary>
        public double Skew
        {
            get { return _skew; }
            set { _skew = value; }
        }

        /// <summary>
        /// Минимальное значение
        /// </summary>
        public double Min
        {
            get { return _min; }
            set { _min = value; }
        }

        /// <summary>
        /// Максимальное значение
        /// </summary>
        public double Max
        {
            get { return _max; }
            set { _max = value; }
        }

        /// <summary>
        /// Primary
        /// </summary>
        public double Primary
        {
            get { return _primary; }
            set { _primary = value; }
        }

        /// <summary>
        /// Secondary
        /// </summary>
        public double Secondary
        {
            get { return _secondary; }
            set { _secondary = value; }
        }

        /// <summary>
        /// Масштабирования для конфигурации
        /// Влияет на данные
        /// </summary>
        public DataScalingIdentifier DataScalingIdentifier
        {
            get { return _dataScalingIdentifier; }
            set { _dataScalingIdentifier = value; }
        }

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
            // Appends rather than replaces, so assigning twice accumulates elements; the getter
            // hands out a copy.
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
                        // Removing an equal attribute first keeps one entry per attribute and
                        // moves it to the end, instead of listing it twice.
                        _unknownAttributes.Remove(at);
                        _unknownAttributes.Add(at);
                    }
            }
        }

        /// <summary>
        /// When obj is not an AnalogChannelConfig, ret stays true and only the base comparison of
        /// ID and Number decides. Otherwise every analog field must match as well.
        /// </summary>
        public override bool Equals(object obj)
        {
            AnalogChannelConfig _config = obj as AnalogChannelConfig;

            bool ret = true;

            if (_config != null)
            {
                // Doubles are compared with ==, so a config whose Min is NaN is unequal even to
                // its own clone.
                ret =
                    _config._a == _a &&
                    _config._b == _b &&
                    _config._chain == _chain &&
                    _config._max == _max &&
                    _config._min == _min &&
                    _config._phaseID == _phaseID &&
                    _config._skew == _skew &&
                    _config._unit == _unit &&
                    _config._dataScalingIdentifier == _dataScalingIdentifier &&
                    _config._primary == _primary &&
                    _config._secondary == _secondary
                    ;
            }

            ret &= base.Equals(obj);
            return ret;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Клонировать канал
        /// </summary>
        /// <returns></returns>
        public override ChannelConfigBase Clone()
        {
            // base.Clone creates the runtime type through Activator, so this cast holds for
            // subclasses such as Comtrade99AnalogChannelConfig; fields a subclass adds are not
            // copied here.
            AnalogChannelConfig ret = (AnalogChannelConfig) base.Clone();
            ret._a = _a;
            ret._b = _b;
            ret._chain = _chain;
            ret._max = _max;
            ret._min = _min;
            ret._phaseID = _phaseID;
            ret._skew = _skew;
            ret._unit = _unit;
            ret._primary = _primary;
            ret._secondary = _secondary;
            ret._dataScalingIdentifier = _dataScalingIdentifier;
            return ret;
        }
    }
}
