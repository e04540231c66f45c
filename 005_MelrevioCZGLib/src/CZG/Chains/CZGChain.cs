using System;
using Melrevio.CZGLib.CZGConceptModel;
using Melrevio.CZGLib.CZGConceptModel.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Класс, представляющий цепь.
    /// </summary>
    [Serializable]
    public abstract class CZGChain :
                                        CZGElement<CZGChainList>,
                                        ICzgChain
    {
        #region Параметры

        /// <summary>
        /// Параметр, хранящий признак осциллографического канала цепи.
        /// </summary>
        public ICzgParameter<bool> Oscillography_Param { get; private set; }

        /// <summary>
        /// Параметр, хранящий коэффициент индикации цепи.
        /// </summary>
        public ICzgParameter<double> IndicationCoeff_Param { get; private set; }

        /// <summary>
        /// Параметр, хранящий номер фазной группы в формате 9-2 цепи.
        /// </summary>
        public ICzgParameter<int> PhaseGroup_Param { get; private set; }

        /// <summary>
        /// Параметр, хранящий коэффициент трансформации цепи.
        /// </summary>
        public ICzgParameter<double> Transformation_Param { get; private set; }

        #endregion

        /// <summary>
        /// Тип цепи.
        /// </summary>
        public CZGChainType ChainType
        {
            get
            {
                return m_ChainType;
            }
        }

        /// <summary>
        /// Признак осциллографического канала цепи.
        /// </summary>
        public bool Oscillography
        {
            get { return GetCzgParameterValue(Oscillography_Param); }
            // The event is raised only on an actual change, and only after the new value is
            // stored, so handlers read the new state.
            set 
            {
                if (Oscillography_Param.Value != value)
                {
                    SetCzgParameterValue(Oscillography_Param, value);
                    OnChainOscillographyChanged();
                } 
            }
        }

        /// <summary>
        /// Коэффициент индикации цепи.
        /// </summary>
        public double IndicationCoeff
        {
            get { return GetCzgParameterValue(IndicationCoeff_Param); }
            set { SetCzgParameterValue(IndicationCoeff_Param, value); }
        }

        /// <summary>
        /// Номер фазной группы в формате 9-2 цепи.
        /// </summary>
        public int PhaseGroup
        {
            get { return GetCzgParameterValue(PhaseGroup_Param); }
            set { SetCzgParameterValue(PhaseGroup_Param, value); }
        }

        /// <summary>
        /// Коэффициент трансформации цепи.
        /// </summary>
        public double Transformation
        {
            get { return GetCzgParameterValue(Transformation_Param); }
            set { SetCzgParameterValue(Transformation_Param, value); }
        }
        
        /// <summary>
        /// Частота дискретизации, с которой АЦП работает в группе.
        /// </summary>
        public abstract int FrequencyGroup { get; set; }

        /// <summary>
        /// Тип цепи.
        /// </summary>
        private CZGChainType m_ChainType = CZGChainType.NotSet;

        /// <summary>
        /// Базовый конструктор.
        /// </summary>
        /// <param name="owningChainList">Владелец цепи.</param>
        /// <param name="chainType">Тип цепи.</param>
        /// <param name="name">Наименование.</param>
        protected CZGChain(CZGChainList owningChainList, CZGChainType chainType,string name)
            : base(owningChainList)
        {
            m_ChainType = chainType;

            Oscillography_Param = CreateCzgParameter<bool>();
            // Indication and transformation coefficients default to 1.0; oscillography and phase
            // group take the type defaults false and 0.
            IndicationCoeff_Param = CreateCzgParameter(1.0);
            PhaseGroup_Param = CreateCzgParameter<int>();
            Transformation_Param = CreateCzgParameter(1.0);

            Name = name;
            AcceptChanges();
        }
        
        /// <summary>
        /// Получает первоисходную реальную цепь.
        /// </summary>
        public CZGRealChain GetSourceRealChain()
        {
            // The "as" cast gives null if a chain marked Real is not a CZGRealChain.
            if (ChainType == CZGChainType.Real)
                return this as CZGRealChain;
            if (GetSourceChain() != null)
                return GetSourceChain().GetSourceRealChain();
            return null;
        }

        /// <summary>
        /// Получает входную цепь.
        /// </summary>
        /// <returns>Цепь из которой была получена текущая цепь, <b>null</b> - если нет входной цепи.</returns>
        public abstract CZGChain GetSourceChain();
        
        /// <summary>
        /// Получает тип измерительного преобразователя.
        /// </summary>
        /// <returns>Тип измерительного преобразователя.</returns>
        public abstract SensorInputType GetSensorType();
        
        /// <summary>
        /// Получает нижнее значение диапазона входного сигнала измерительного преобразователя.
        /// </summary>
        /// <returns>Нижнее значение диапазона входного сигнала измерительного преобразователя.</returns>
        public abstract double GetSensorMinValue();

        /// <summary>
        /// Получает верхнее значение диапазона входного сигнала измерительного преобразователя.
        /// </summary>
        /// <returns>Верхнее значение диапазона входного сигнала измерительного преобразователя.</returns>
        public abstract double GetSensorMaxValue();

        /// <summary>
        /// Получает фактическое значение входного сигнала измерительного преобразователя.
        /// </summary>
        /// <returns>Фактическое значение входного сигнала измерительного преобразователя.</returns>
        public abstract double GetSensorInputValue();

        /// <summary>
        /// Получает фактическое значение выходного сигнала измерительного преобразователя.
        /// </summary>
        /// <returns>Фактическое значение выходного сигнала измерительного преобразователя.</returns>
        public abstract double GetSensorOutputValue();

        /// <summary>
        /// Получает коэффициент прореживания.
        /// </summary>
        /// <returns>Коэффициент прореживания.</returns>
        public abstract int GetDecimationCount();
        
        /// <summary>
        /// Проверяет наличие прямой или косвенной зависиости цепи от заданной.
        /// </summary>
        /// <param name="chain">Потенциально зависимая цепь от заданной.</param>
        /// <returns>Флаг наличия зависимости.</returns>
        public abstract bool DependsOnChain(CZGChain chain);

        /// <summary>
        /// Passes the change to the owning list, which raises ChainOscillographyChanged; a chain
        /// that has no owner raises nothing.
        /// </summary>
        protected virtual void OnChainOscillographyChanged()
        {
            if (Owner != null) Owner.OnChainOscillographyChanged(this);
        }


        #region Реализация интерфейса ICzgChain

        SensorInputType ICzgChain.SensorInputType
        {
            get { return GetSensorType(); }
        }

        double ICzgChain.SensorInputValue
        {
            get { return GetSensorInputValue(); }
        }
        
        double ICzgChain.SensorOutputValue
        {
            get { return GetSensorOutputValue(); }
        }

        #endregion Реализация интерфейса ICzgChain
    }
}
