/*
 * Holds the configuration of one discrete oscillogram channel: its NormalState byte plus the ID
 * and Number from ChannelConfigBase. Unrecognised XML elements and attributes are kept through
 * XmlAnyElement and XmlAnyAttribute properties, so they can be written back out. Equals and Clone
 * add NormalState to the base versions.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Pelvivik.Oscill.Business
{
    /// <summary>
    /// Дискретный канал осциллограммы
    /// </summary>
    [Serializable]
    public class DiscreteChannelConfig : ChannelConfigBase
    {
        private readonly List<XmlAttribute> _unknownAttributes = new List<XmlAttribute>();
        private readonly List<XmlElement> _unknownElements = new List<XmlElement>();

        private byte _normalState;

        /// <summary>
        /// Нормальное состояние.
        /// </summary>
        public byte NormalState
        {
            get { return _normalState; }
            set { _normalState = value; }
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
            // Appends to the existing list instead of replacing it; the getter returns a copy.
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
                        // Remove then Add leaves a single entry per equal attribute, at the end of
                        // the list.
                        _unknownAttributes.Remove(at);
                        _unknownAttributes.Add(at);
                    }
            }
        }

        public override bool Equals(object obj)
        {
            DiscreteChannelConfig _config = obj as DiscreteChannelConfig;

            bool ret = true;

            // For any other type ret stays true, so base.Equals alone decides. An
            // AnalogChannelConfig with the same ID and Number therefore compares equal from this
            // side.
            if (_config != null)
            {
                ret =
                    _config._normalState == _normalState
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
            // Unknown elements and attributes are not copied, so the clone starts with empty
            // lists. Fields added by subclasses, such as PhaseID and Chain in the COMTRADE 99
            // config, are not copied either.
            DiscreteChannelConfig ret = (DiscreteChannelConfig) base.Clone();
            ret._normalState = _normalState;
            return ret;
        }
    }
}
