/*
 * Base for channel configurations, holding a channel ID and its Number. Equals compares these two
 * fields, and Clone copies them into a new instance of the runtime type. The analog and discrete
 * subclasses extend both methods with their own fields.
 */
using System;

namespace Pelvivik.Oscill.Business
{
    /// <summary>
    /// Абстрактный класс канал осциллограммы
    /// </summary>
    [Serializable]
    public abstract class ChannelConfigBase
    {
        private string _id;
        private int _number;

        /// <summary>
        /// Порядковый номер канала.
        /// </summary>
        /// <remarks>Номера идут с 1</remarks>
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }


        /// <summary>
        /// Рекомендуемый ID
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Any ChannelConfigBase with the same ID and Number is equal, whatever its subclass; null
        /// or other types fall back to object.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            ChannelConfigBase _config = obj as ChannelConfigBase;

            bool ret = true;

            if (_config != null)
            {
                ret =
                    _config._id == _id &&
                    _config._number == _number
                    ;
            }
            else
                ret = base.Equals(obj);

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
        public virtual ChannelConfigBase Clone()
        {
            // Activator.CreateInstance needs a public parameterless constructor on every subclass
            // that gets cloned.
            ChannelConfigBase ret = (ChannelConfigBase) Activator.CreateInstance(GetType());
            ret._id = _id;
            ret._number = _number;
            return ret;
        }
    }
}
