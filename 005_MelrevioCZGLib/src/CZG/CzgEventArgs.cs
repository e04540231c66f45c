using System;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Аргументы событий для событий конфигурации.
    /// </summary>
    [Serializable]
    public class CzgEventArgs : EventArgs
    {
        public CzgEventArgs()
        {
        }
    }

    /// <summary>
    /// Аргументы событий для событий, свзязанных с измнением или работой с параметрами конфигурации.
    /// </summary>
    [Serializable]
    public class CzgParameterEventArgs : CustomEventArgs<ICzgParameter>
    {
        /// <summary>
		/// Создает экземпляр класса, помещает значение <paramref name="value"/> в свойство 
		/// <see name="Value"/>.
		/// </summary>
		public CzgParameterEventArgs(ICzgParameter value)
            : base(value)
        {
            
        }
    }

    /// <summary>
    /// Аргументы событий для событий, связанных с объектами компонентов.
    /// </summary>
    /// <typeparam name="TElement">Тип объекта компонента.</typeparam>
    [Serializable]
	public class CzgElementEventArgs<TElement> : CzgEventArgs
		where TElement : ICzgElement
	{
		/// <summary>
		/// Возвращает элемент, для которого было совершено действие.
		/// </summary>
		public TElement Element
		{
			get { return m_Element; }
		}

		/// <summary>
		/// Создает экземпляр класса, помещает объект <paramref name="element"/> 
		/// в свойство <see cref="Element"/>.
		/// </summary>
		/// <param name="element">Объект КРЗ.</param>
		public CzgElementEventArgs(TElement element)
		{
			m_Element = element;
		}

		private TElement m_Element;
	}

    /// <summary>
    /// Carries the changed parameter as Value and the object it belongs to.
    /// </summary>
    [Serializable]
    public class CzgObjectParameterValueChangedEventArgs<TElement, TParameter> : CustomEventArgs<ICzgParameter>
        where TElement : CZGObject
        where TParameter : ICzgParameter
    {
        public TElement CZGObject { get; private set; }

        public CzgObjectParameterValueChangedEventArgs(TElement element, TParameter czgParameter) : base(czgParameter)
        {
            this.CZGObject = element;
        }
    }

    /// <summary>
    /// Carries the changed element together with the parameter that changed on it.
    /// </summary>
    [Serializable]
    public class CzgElementParameterValueChangedEventArgs<TElement, TParameter> :
        CzgElementEventArgs<TElement> 
        where TElement : ICzgElement
    {
        public ICzgParameter CZGParameter { get; private set; }

        public CzgElementParameterValueChangedEventArgs(TElement element, ICzgParameter czgParameter)
            : base(element)
        {
            this.CZGParameter = czgParameter;
        }
    }

    /// <summary>
    /// Event data for an event about any CZGObject, not only a component element.
    /// </summary>
    [Serializable]
    public class CzgObjectEventArgs<TCzgObject> : CzgEventArgs
        where TCzgObject : CZGObject
    {
        public TCzgObject Element { get; private set; }

        public CzgObjectEventArgs(TCzgObject element)
        {
            this.Element = element;
        }
    }

    /// <summary>
    /// Аргументы событий для событий, связанных с схемами алгоритмов.
    /// </summary>
    [Serializable]
    public class CzgBlockCircuitEventArgs : CzgEventArgs
    {
        /// <summary>
		/// Возвращает схему алгоритма.
		/// </summary>
		public CZGBlockCircuit Circuit
		{
			get { return m_Circuit; }
		}

		/// <summary>
		/// Создает экземпляр класса <see cref="CzgBlockCircuitEventArgs"/>, помещает схему алгоритма 
		/// <paramref name="circuit"/> в свойство <see cref="Circuit"/>.
		/// </summary>
		/// <param name="circuit">Схема алгоритма.</param>
		public CzgBlockCircuitEventArgs(CZGBlockCircuit circuit)
		{
			m_Circuit = circuit;
		}

		private readonly CZGBlockCircuit m_Circuit;
    }

    /// <summary>
    /// Аргументы событий для событий конфигурации, связанных с частотными группами.
    /// </summary>
    [Serializable]
    public class CzgFrequencyGroupEventArgs : CzgEventArgs
    {
        /// <summary>
		/// Возвращает частотную группу.
		/// </summary>
		public CZGFrequencyGroup FrequencyGroup
        {
            get { return m_FrequencyGroup; }
        }

        /// <summary>
        /// Возвращает номер частной группы.
        /// </summary>
        public int FrequencyGroupNumber
        {
            get { return m_FrequencyGroupNumber; }
        }

        /// <summary>
		/// Создает экземпляр класса <see cref="CzgFrequencyGroupEventArgs"/>, помещает частотную группу 
        /// в свойство <see cref="FrequencyGroup"/>.
		/// </summary>
        /// <param name="freqGroup">Частотная группа.</param>
        /// <param name="freqGroupNumber">Номер частотной группы.</param>
        public CzgFrequencyGroupEventArgs(CZGFrequencyGroup freqGroup, int freqGroupNumber)
		{
			m_FrequencyGroup = freqGroup;
            m_FrequencyGroupNumber = freqGroupNumber;
		}

		private readonly CZGFrequencyGroup m_FrequencyGroup;
        private readonly int m_FrequencyGroupNumber;
    }

    /// <summary>
    /// Аргументы событий для событий конфигурации, связанных с уставками защит.
    /// </summary>
    [Serializable]
    public class CzgProtectUstavkaEventArgs : CzgEventArgs
    {
        /// <summary>
        /// Возвращает уставку защиты.
        /// </summary>
        public CZGProtectUstavka Ustavka
        {
            get { return m_Ustavka; }
        }

        /// <summary>
        /// Создает экземпляр класса <see cref="CzgProtectUstavkaEventArgs"/>, помещает уставку защиты в
        /// свойство <see cref="Ustavka"/>.
        /// </summary>
        /// <param name="ustavka">Уставка защиты.</param>
        public CzgProtectUstavkaEventArgs(CZGProtectUstavka ustavka)
        {
            m_Ustavka = ustavka;
        }

        private CZGProtectUstavka m_Ustavka;
    }

    /// <summary>
    /// Аргументы событий для событий конфигурации, связанных с входами защит.
    /// </summary>
    [Serializable]
    public class CzgProtectInputEventArgs : CzgEventArgs
    {
        /// <summary>
        /// Возвращает входы защиты.
        /// </summary>
        public CZGProtectInput ProtectInput
        {
            get { return m_ProtectInput; }
        }

        /// <summary>
        /// Создает экземпляр класса <see cref="CzgProtectInputEventArgs"/>, помещает вход защиты 
        /// <paramref name="protectInput"/> в свойство <see cref="ProtectInput"/>.
        /// </summary>
        /// <param name="protectInput">Вход защиты.</param>
        public CzgProtectInputEventArgs(CZGProtectInput protectInput)
        {
            m_ProtectInput = protectInput;
        }

        private CZGProtectInput m_ProtectInput;
    }

    /// <summary>
    /// Аргументы событий для событий, связанных с объектами конфигурации при их удалении.
    /// </summary>
    [Serializable]
    public class CzgElementRemovedEventArgs<TElement> : CzgElementEventArgs<TElement>
        where TElement : ICzgElement
    {
        /// <summary>
        /// Возвращает индекс элемента до его удаления.
        /// </summary>
        public int ElementIndex
        {
            get
            {
                return m_ElementIndex;
            }
        }

        /// <summary>
        /// Создает экземпляр класса CzgElementRemovedEventArgs.
        /// </summary>
        /// <param name="element">Удаляемый объект.</param>
        /// <param name="elementIndex">Индекс удаляемого объекта до удаления.</param>
        public CzgElementRemovedEventArgs(TElement element, int elementIndex)
            : base(element)
        {
            m_ElementIndex = elementIndex;
        }

        /// <summary>
        /// Переменная, хранящая значение индекса до удаления объекта.
        /// </summary>
        private int m_ElementIndex;
    }

    /// <summary>
    /// Аргументы событий для событий, связанных с устройствами выхода ЛНПО
    /// </summary>
    [Serializable]
    public class CzgOffCircuitEventArgs : CzgEventArgs
    {
        /// <summary>
        /// Возвращает схему алгоритма
        /// </summary>
        public CZGOffMatrixOutput OffCircuit { get; private set; }

        /// <summary>
        /// Создает экземпляр класса <see cref="CzgOffCircuitEventArgs"/>, помещает схему алгоритма 
        /// <paramref name="offCircuit"/> в свойство <see cref="OffCircuit"/>.
        /// </summary>
        /// <param name="offCircuit">Схема алгоритма.</param>
        public CzgOffCircuitEventArgs(CZGOffMatrixOutput offCircuit)
        {
            OffCircuit = offCircuit;
        }
    }

    /// <summary>
    /// Carries a GOOSE data entry together with its type before and after the change.
    /// </summary>
    [Serializable]
    public class CzgDataEntryChangedTypeEventArgs : CzgEventArgs
    {
        private readonly InGoosePacketDataEntry _inGoosePacketDataEntry;
        private readonly InGoosePacketDataEntryType _oldType;
        private readonly InGoosePacketDataEntryType _newType;

        public InGoosePacketDataEntry DataEntry
        {
            get { return _inGoosePacketDataEntry; }
        }

        public InGoosePacketDataEntryType OldType
        {
            get { return _oldType; }
        }

        public InGoosePacketDataEntryType NewType
        {
            get { return _newType; }
        }

        public CzgDataEntryChangedTypeEventArgs(InGoosePacketDataEntry inGoosePacketDataEntry,
            InGoosePacketDataEntryType oldType, InGoosePacketDataEntryType newType)
        {
            _inGoosePacketDataEntry = inGoosePacketDataEntry;
            _oldType = oldType;
            _newType = newType;
        }
    }
}
