using System;
using System.Linq.Expressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Реальная цепь
    /// </summary>
    [Serializable]
    public class CZGRealChain : CZGChain
    {
        /// <summary>
        /// Определяет, что указанная группа вычислителей цепи не назначена.
        /// </summary>
        public const int EmptyFrequencyGroup = -1;

        /// <summary>
        /// Коэффициент пересчета входного значения в мгновенное значение тока
        /// </summary>
        public ICzgParameter<double> Nominal_Param { get; private set; }

        /// <summary>
        /// Тип датчика
        /// </summary>
        public ICzgParameter<LZGSensorInput> SensorInput_Param { get; private set; }

        /// <summary>
        /// Номер блока АЦП
        /// </summary>
        public ICzgParameter<int> ADCBlock_Param { get; private set; }
        
        /// <summary>
        /// Номер высокоинформативного сигнала
        /// </summary>
        public ICzgParameter<int> PreciseADCChannel_Param { get; private set; }

        /// <summary>
        /// Номер грубого сигнала
        /// </summary>
        public ICzgParameter<int> RoughADCChannel_Param { get; private set; }

        /// <summary>
        /// Номер группы вычислителей измерительной цепи
        /// </summary>
        public ICzgParameter<int> FrequencyGroup_Param { get; private set; }

        /// <summary>
        /// Признак необходимости ведения запись вычисленного мгновенного значения в осциллограмму без децимации
        /// </summary>
        public ICzgParameter<bool> CalculatedValueOscillography_Param { get; private set; }

        /// <summary>
        /// Коэффициент пересчета входного значения в мгновенное значение тока
        /// </summary>
        public double Nominal
        {
            get { return this.GetCzgParameterValue(Nominal_Param); }
            set { this.SetCzgParameterValue(Nominal_Param, value); }
        }

        /// <summary>
        /// Тип датчика
        /// </summary>
        public LZGSensorInput SensorInput
        {
            get { return this.GetCzgParameterValue(SensorInput_Param); }
            set
            {
                // The change handler runs only on a real change, so setting the same sensor does
                // not reset the analog input list.
                if (value == SensorInput_Param.Value) return;
                this.SetCzgParameterValue(SensorInput_Param, value);
                OnSensorInputChanged();
            }
        }

        /// <summary>
        /// Номер блока АЦП цепи
        /// </summary>
        public int ADCBlock
        {
            get { return this.GetCzgParameterValue(ADCBlock_Param); }
            set
            {
                if (value == ADCBlock_Param.Value) return;
                this.SetCzgParameterValue(ADCBlock_Param, value);
                // The owning list is notified after the value is stored, so handlers see the new
                // block number.
                if (Owner != null) Owner.OnRealChainAdcBlockChanged(this);
            }
        }

        /// <summary>
        /// Номер жесткого канала цепи
        /// </summary>
        public int PreciseADCChannel
        {
            get { return this.GetCzgParameterValue(PreciseADCChannel_Param); }
            set { this.SetCzgParameterValue(PreciseADCChannel_Param, value); }
        }

        /// <summary>
        /// Номер грубого канала цепи
        /// </summary>
        public int RoughADCChannel
        {
            get { return this.GetCzgParameterValue(RoughADCChannel_Param); }
            set { this.SetCzgParameterValue(RoughADCChannel_Param, value); }
        }

        /// <summary>
        /// Номер группы вычислителей измерительной цепи
        /// </summary>
        public override int FrequencyGroup
        {
            get { return this.GetCzgParameterValue(FrequencyGroup_Param); }
            set { this.SetCzgParameterValue(FrequencyGroup_Param, value); }
        }

        /// <summary>
        /// Признак необходимости ведения запись вычисленного мгновенного значения в осциллограмму без децимации
        /// </summary>
        public bool CalculatedValueOscillography
        {
            get { return this.GetCzgParameterValue(CalculatedValueOscillography_Param); }
            set { this.SetCzgParameterValue(CalculatedValueOscillography_Param, value); }
        }

        /// <summary>
        /// Каналы АЦП
        /// </summary>
        public CzgRealChainAnalogInputList AnalogInputs { get; private set; }

        /// <summary>
        /// Создает новый объект класса <see cref="CZGRealChain"/>
        /// </summary>
        /// <param name="owningChainList">Список цепей в котором будет создана цепь</param>
        /// <param name="chainName">Имя цепи</param>
        public CZGRealChain(CZGChainList owningChainList, string chainName) : base(owningChainList, CZGChainType.Real, chainName)
        {
            // The nominal defaults to 1; the other parameters take their type defaults.
            Nominal_Param = this.CreateCzgParameter<double>(1);
            SensorInput_Param = this.CreateCzgParameter<LZGSensorInput>();
            ADCBlock_Param = this.CreateCzgParameter<int>();
            PreciseADCChannel_Param = this.CreateCzgParameter<int>();
            RoughADCChannel_Param = this.CreateCzgParameter<int>();
            FrequencyGroup_Param = this.CreateCzgParameter<int>();
            CalculatedValueOscillography_Param = this.CreateCzgParameter<bool>();

            // A new chain starts with one empty analog input slot, from the
            // CzgRealChainAnalogInputList constructor.
            RegisterChildEntities(AnalogInputs = new CzgRealChainAnalogInputList(this));
        }

        /// <summary>
        /// Получает исходную цепь
        /// </summary>
        /// <returns>Если реальная цепь, то возвращает null</returns>
        public override CZGChain GetSourceChain()
        {
            return null;
        }

        /// <summary>
        /// Получает тип датчика, от которого считывается мгновенное значение
        /// </summary>
        /// <returns>Тип датчика, от которого считывается мгновенное значение</returns>
        public override SensorInputType GetSensorType()
        {
            return SensorInput.InputType;
        }

        /// <summary>
        /// Получает минимальное возможное мгновенное значение
        /// </summary>
        /// <returns>Минимальное возможное мгновенное значение</returns>
        public override double GetSensorMinValue()
        {
            return SensorInput.MinValue;
        }

        /// <summary>
        /// Получает максимальное возможное мгновенное значение
        /// </summary>
        /// <returns>Максимальное возможное мгновенное значение</returns>
        public override double GetSensorMaxValue()
        {
            return SensorInput.MaxValue;
        }

        /// <summary>
        /// Получает текущее мгновенное входное значение
        /// </summary>
        /// <returns>Текущее мгновенное входное значение</returns>
        public override double GetSensorInputValue()
        {
            return SensorInput.InputValue;
        }

        /// <summary>
        /// Получает текущее мгновенное выходное значение
        /// </summary>
        /// <returns>Текущее мгновенное выходное значение</returns>
        public override double GetSensorOutputValue()
        {
            return SensorInput.OutputValue;
        }

        /// <summary>
        /// Получает количество децимаций
        /// </summary>
        /// <returns>Количество децимаций</returns>
        public override int GetDecimationCount()
        {
            // A real chain reports a decimation count of 1 rather than reading a stored parameter.
            return 1;
        }

        /// <summary>
        /// Проверяет зависимость от цепи
        /// </summary>
        /// <param name="chain">Цепь</param>
        /// <returns>Состояние зависимости от цепи</returns>
        public override bool DependsOnChain(CZGChain chain)
        {
            return false; //Реальная цепь ни от чего не зависит
        }

        /// <summary>
        /// Обрабатывает изменение типа датчика
        /// </summary>
        protected virtual void OnSensorInputChanged()
        {
            // Assigning the sensor's inputs rebuilds the slot list before the owner is notified,
            // so the owner sees slots sized for the new sensor.
            AnalogInputs.SensorAnalogInputs = SensorInput.AnalogInputs;

            if (Owner != null) Owner.OnChainSensorInputChanged(this);
        }
    }

    /// <summary>
    /// Коллекция каналов реальной цепи
    /// </summary>
    [Serializable]
    public class CzgRealChainAnalogInputList : CZGObject<CZGRealChain>, System.Collections.Generic.IEnumerable<CzgAnalogInput>
    {
        /// <summary>
        /// Каналы датчика
        /// </summary>
        private LzgSensorAnalogInputCollection m_SensorAnalogInputs;

        /// <summary>
        /// Список каналов реальной цепи
        /// </summary>
        private CzgList<CzgAnalogInput> m_List;

        /// <summary>
        /// Каналы датчика
        /// </summary>
        internal LzgSensorAnalogInputCollection SensorAnalogInputs
        {
            get { return m_SensorAnalogInputs; }
            set
            {
                // Reassigning the same collection is ignored, so existing channel assignments are
                // kept.
                if (m_SensorAnalogInputs == value) return;
                m_SensorAnalogInputs = value;

                // One slot per sensor input, or a single slot when there is no sensor. This
                // matches the slot the constructor creates, so Count is never 0.
                int analogInputsCount = m_SensorAnalogInputs != null ? m_SensorAnalogInputs.Count : 1;
                m_List.Clear();
                // The rebuild discards every previous channel assignment and leaves all slots
                // null.
                analogInputsCount.Times(() => m_List.Add(null));
            }
        }

        /// <summary>
        /// Количество каналов в коллекции
        /// </summary>
        public int Count { get { return m_List.Count; } }

        /// <summary>
        /// Получает или задает канал по его индексу
        /// </summary>
        /// <param name="index">Индекс канала</param>
        /// <returns>Канал с запрошенным индексом</returns>
        public CzgAnalogInput this[int index]
        {
            get
            {
                if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");

                return m_List[index];
            }
            set
            {
                if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");

                m_List[index] = value;
            }
        }

        /// <summary>
        /// Конструктор по владельцу.
        /// </summary>
        /// <param name="owner">Владеющий элемент</param>
        public CzgRealChainAnalogInputList(CZGRealChain owner) 
            : base(owner)
        {
            if (owner == null) throw new ArgumentNullException("owner");

            RegisterChildEntities(m_List = new CzgList<CzgAnalogInput>(this));
            m_List.Add(null);
        }

        /// <summary>
        /// Получает имя канала в шаблоне
        /// </summary>
        /// <param name="index">Индекс канала</param>
        /// <returns>Имя канала</returns>
        public string GetAnalogInputTemplateName(int index)
        {
            // Index is not range-checked here; with no sensor, every index yields an empty name.
            return m_SensorAnalogInputs != null ? m_SensorAnalogInputs[index].Name : string.Empty;
        }

        /// <summary>
        /// Получает перечислитель, по элементам коллекции
        /// </summary>
        /// <returns>Перечислитель, по элементам коллекции</returns>
        public System.Collections.Generic.IEnumerator<CzgAnalogInput> GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        /// <summary>
        /// Получает перечислитель, по элементам коллекции
        /// </summary>
        /// <returns>Перечислитель, по элементам коллекции</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_List.GetEnumerator();
        }
    }
}
